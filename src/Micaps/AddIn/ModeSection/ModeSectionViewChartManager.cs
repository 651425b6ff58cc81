/*
 * Keeps at most one mode section view open and ties it to a chart layer posted on the local
 * message bus. CreateSection creates the shared instance on first use. When no view exists, it
 * first posts an "AddMicapsLayer" message carrying a new chart, then builds the view, hooks its
 * events and shows it as an 800 by 600 floating window; otherwise it brings the open view forward.
 * While the view is open, its events are forwarded to the chart. When the last view is disposed, a
 * "RemoveLayer" message naming the chart by its creation ticks removes the layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Micaps.Base.Gui;
using Micaps.Base;
using Micaps.Core;
using Micaps.Msg;
using Micaps.Message;


namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// 分析图视图管理器
    /// </summary>
    class ModeSectionViewChartManager
    {
        /// <summary>
        /// Set by CreateChart and replaced each time a new view is opened; the handlers reach it
        /// only as a MouseMessageHandleChart.
        /// </summary>
        private renvofen.micaps3.C_ChartBase chart = null;
        /// <summary>
        /// Created lazily by CreateSection and kept for the life of the process,
        /// together with its view list.
        /// </summary>
        internal static ModeSectionViewChartManager instance = null;

        /// <summary>
        /// 分析图视图列表
        /// </summary>
        List<ModeSectionRenderView> sectionViews = new List<ModeSectionRenderView>();

        /// <summary>
        /// Returns the live list, so adding or removing through it changes the manager's state
        /// directly.
        /// </summary>
        public IList<ModeSectionRenderView> SectionViews
        {
            get { return sectionViews; }
        }

        private void view_Disposed(object sender, EventArgs e)
        {
            // A sender that is not a ModeSectionRenderView is skipped, but the count check below
            // still runs.
            ModeSectionRenderView mView = sender as ModeSectionRenderView;
            if (mView != null)
            {
                mView.DrawingEnableChanged -= view_DrawingEnableChanged;
                mView.DrawingModeTypeChanged -= view_DrawingModeTypeChanged;
                SectionViews.Remove(mView);
            }
            // The layer is removed only once the list is empty; since CreateSection opens one view
            // at a time, that happens when that view closes.
            if (sectionViews.Count == 0)
            {
                RemoveChart();
            }
        }

        /// <summary>
        /// 移除图层
        /// </summary>
        private void RemoveChart()
        {
            //从序列中剥离出图片
            MessageBody msgPS = new MessageBody();
            msgPS.Command = "RemoveLayer";
            var data = new RemoveLayerMessageData();
            // The ID is the decimal string of the Ticks stamped on the chart in CreateChart, so it
            // depends on that stamp staying unchanged.
            data.LayerID = chart.CreatedDateTime.Ticks.ToString();
            msgPS.UserData = data;
            MessageProcessor.Instance.SendLocal(msgPS);
        }

        /// <summary>
        /// 创建图层
        /// </summary>
        /// <returns></returns>
        private void CreateChart()
        {
            ChartMessageData chartData = new ChartMessageData();
            // The chart is stored in the field before the message is sent, so the view handlers
            // and RemoveChart can reach it.
            chart = new MouseMessageHandleChart();
            chart.CreatedDateTime = DateTime.Now;
            chartData.Chart = chart;
            #region 添加等值线
            chartData.FileName = "";
            //发布新建图片的消息
            MessageBody msgBody = new MessageBody();
            msgBody.Command = "AddMicapsLayer";
            msgBody.UserData = chartData;
            MessageProcessor.Instance.SendLocal(msgBody);
            #endregion
        }

        internal static void CreateSection()
        {
            string appRoot = FileUtility.ApplicationRootPath;
            string resourceRoot = string.Empty;

            if (instance == null)
            {
                instance = new ModeSectionViewChartManager();
            }

            // Path.Combine with an empty second part returns appRoot unchanged, so the view
            // receives the application root.
            resourceRoot = Path.Combine(appRoot, resourceRoot);

            //保证一次只能打开一个视图，如果已经打开了视图
            ModeSectionRenderView view = instance.SectionViews.FirstOrDefault();
            // When a view already exists, no chart is created and no message is sent; that view's
            // window is selected instead.
            if (view == null)
            {
                // The layer is posted before the view is built, so the chart field is set before
                // any handler hooked below can run.
                instance.CreateChart();

                view = new ModeSectionRenderView(resourceRoot);

                //注册绘图启用事件
                view.DrawingEnableChanged += instance.view_DrawingEnableChanged;

                //注册绘图元素事件
                view.DrawingModeTypeChanged += instance.view_DrawingModeTypeChanged;

                //注册初始参数事件
                view.InitParams += instance.view_SetInitialParams;

                //注册经纬度变化事件
                view.LonLatChanged+= instance.view_LonLatChanged;

                // The Disposed handler takes the view out of the list; without it, later calls
                // would keep finding the disposed view and only reselect it.
                view.Disposed += instance.view_Disposed;

                //添加视图
                instance.SectionViews.Add(view);

                #region 复制的代码，将视图显示为浮动窗体
                WorkspaceSingleton.Workspace.ShowViewAsFloatingWindow(view, new System.Windows.Size(800, 600));
                #endregion
            }
            else
            {
                view.WorkspaceWindow.SelectWindow();
            }
        }

        /// <summary>
        /// Opens a view from a message. The list needs at least five items: four strings passed on
        /// as given, then a date parsed with the current culture. A null or short list, or an
        /// unreadable date, throws before the layer is created.
        /// </summary>
        internal static void CreateSection(List<string> list)
        {
            string appRoot = FileUtility.ApplicationRootPath;
            string resourceRoot = string.Empty;

            if (instance == null)
            {
                instance = new ModeSectionViewChartManager();
            }

            resourceRoot = Path.Combine(appRoot, resourceRoot);

            //保证一次只能打开一个视图，如果已经打开了视图
            ModeSectionRenderView view = instance.SectionViews.FirstOrDefault();
            if (view == null)
            {
                // Convert.ToDateTime parses with the current culture's formats, and a null entry
                // gives DateTime.MinValue rather than an error.
                DateTime date = Convert.ToDateTime(list[4]);
                instance.CreateChart();

                // The first four entries go to the view in list order; any entries after the fifth
                // are ignored.
                view = new ModeSectionRenderView(list[0], list[1], list[2], list[3], date);

                //注册绘图启用事件
                view.DrawingEnableChanged += instance.view_DrawingEnableChanged;

                //注册绘图元素事件
                view.DrawingModeTypeChanged += instance.view_DrawingModeTypeChanged;

                //注册初始参数事件
                view.InitParams += instance.view_SetInitialParams;

                //注册经纬度变化事件
                view.LonLatChanged += instance.view_LonLatChanged;

                view.Disposed += instance.view_Disposed;

                //添加视图
                instance.SectionViews.Add(view);

                #region 复制的代码，将视图显示为浮动窗体
                WorkspaceSingleton.Workspace.ShowViewAsFloatingWindow(view, new System.Windows.Size(800, 600));
                #endregion
            }
            else
            {
                view.WorkspaceWindow.SelectWindow();
            }
        }

        //更新经纬度
        private void view_LonLatChanged(object sender, EventArgs e)
        {
            // Each of these handlers forwards one piece of view state to the chart; if chart is
            // null or not a MouseMessageHandleChart, the event is dropped.
            MouseMessageHandleChart msgChart = this.chart as MouseMessageHandleChart;
            if (msgChart != null)
            {
                // The sender is cast directly, so these handlers expect the ModeSectionRenderView
                // they were attached to.
                msgChart.UpdateLonLat(((ModeSectionRenderView)sender).LonLatPt);
            }
        }

        //更新物理量初始配置
        private void view_SetInitialParams(object sender, EventArgs e)
        {
            MouseMessageHandleChart msgChart = this.chart as MouseMessageHandleChart;
            if (msgChart != null)
            {
                msgChart.NotifyInitParams(((ModeSectionRenderView)sender).InitialParams);
            }
        }

        private void view_DrawingModeTypeChanged(object sender, EventArgs e)
        {
            MouseMessageHandleChart msgChart = this.chart as MouseMessageHandleChart;
            if (msgChart != null)
            {
                msgChart.NotifyModeTypeChanged(((ModeSectionRenderView)sender).ModeType);
            }

        }

        /// <summary>
        /// 绘图启用事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void view_DrawingEnableChanged(object sender, EventArgs e)
        {
            MouseMessageHandleChart msgChart = this.chart as MouseMessageHandleChart;
            if (msgChart != null)
            {
                msgChart.NotifyDrawingEnabledChanged(((ModeSectionRenderView)sender).IsDrawingEnabled);
            }

        }
    }
}
