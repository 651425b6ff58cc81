/*
 * Two entry points open the mode section view through ModeSectionViewChartManager.CreateSection.
 * The menu command opens it with default settings. CreateMode, once executed, listens on
 * WeakMessageEventManager and opens the view with the string list carried in the message, showing
 * InvalidOperationException messages to the user.
 */
using System;
using System.Collections.Generic;
using Micaps.Core;
using Micaps.Msg;
using Micaps.Message;
using System.Windows;

namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// ShowModeSection
    /// </summary>
    public class CreateTimeHorizontal : AbstractMenuCommand
    {
        public override void Execute(object arg)
        {
            ModeSectionViewChartManager.CreateSection();
        }
    }

    /// <summary>
    /// 从其它模块发布消息打开视图
    /// </summary>
    public class CreateMode : AbstractCommand, IWeakEventListener
    {
        public CreateMode()
        {
            // The static field holds the most recently constructed instance.
            _instance = this;
        }

        private static CreateMode _instance = null;

        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="arg"></param>
        /// <returns>void</returns>
        public override void Execute(object arg)
        {
            // Messages reach ReceiveWeakEvent only after this registration.
            WeakMessageEventManager.AddListener(this);
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Events from any other manager return false, meaning unhandled; every message from
            // WeakMessageEventManager returns true, unknown commands included.
            if (managerType == typeof(WeakMessageEventManager))
            {
                var args = e as MessageReceivedEventArgs;
                MessageBody msgBody = args.Message;
                try
                {
                    // All three commands open the same view through CreateSection; only the
                    // UserData list differs.
                    switch (msgBody.Command)
                    {
                        case "OpenTimeHorizontalMode": 
                            // UserData that is not a List<string> becomes null here, and
                            // CreateSection then throws when it reads the list, but only if no
                            // view is open yet.
                            ModeSectionViewChartManager.CreateSection(msgBody.UserData as List<string>);
                            break;
                        case "OpenTimeVerticalMode":
                            ModeSectionViewChartManager.CreateSection(msgBody.UserData as List<string>);
                            break;
                        case "OpenSpaceVerticalMode":
                            ModeSectionViewChartManager.CreateSection(msgBody.UserData as List<string>);
                            break;
                        default:
                            break;
                    }
                }
                catch (InvalidOperationException exp)
                {
                    MessageService.ShowError(exp.Message);
                }

                return true;
            }
            return false;

        }

        public override bool CanExecute(object arg)
        {
            return true;
        }
    }
}
