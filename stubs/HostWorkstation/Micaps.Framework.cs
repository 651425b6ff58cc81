// Plain stand-in for the host workstation framework: framework commands sent as messages.
using Micaps.Message;

namespace Micaps.Framework
{
    /// <summary>
    /// Asks the map to show or hold back its context menu.
    /// </summary>
    public static class Commands
    {
        public static void SendEnableContextMenuMessage()
        {
            Send("EnableContextMenu");
        }

        public static void SendDisableContextMenuMessage()
        {
            Send("DisableContextMenu");
        }

        private static void Send(string command)
        {
            MessageBody msg = new MessageBody();
            msg.Command = command;
            MessageProcessor.Instance.SendLocal(msg);
        }
    }
}
