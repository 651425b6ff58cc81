// Plain stand-in for the host workstation framework: the in-process message bus.
using System;
using System.Windows;

namespace Micaps.Message
{
    /// <summary>
    /// A message: a command name and its data.
    /// </summary>
    public class MessageBody
    {
        public string Command { get; set; }
        public object UserData { get; set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        private MessageBody message;

        public MessageReceivedEventArgs(MessageBody message)
        {
            this.message = message;
        }

        public MessageBody Message
        {
            get { return message; }
        }
    }

    /// <summary>
    /// Passes messages to whoever listens in this process; no server, no network.
    /// </summary>
    public class MessageProcessor
    {
        private static MessageProcessor instance = new MessageProcessor();

        public static MessageProcessor Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Raised for every message sent, on the sender's thread, before SendLocal returns.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public void SendLocal(MessageBody msg)
        {
            EventHandler<MessageReceivedEventArgs> handler = MessageReceived;
            if (handler != null)
            {
                handler(this, new MessageReceivedEventArgs(msg));
            }
        }
    }

    /// <summary>
    /// Delivers MessageProcessor's messages to IWeakEventListener objects without keeping them
    /// alive.
    /// </summary>
    public class WeakMessageEventManager : WeakEventManager
    {
        public static void AddListener(IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(MessageProcessor.Instance, listener);
        }

        private static WeakMessageEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(WeakMessageEventManager);
                WeakMessageEventManager manager = (WeakMessageEventManager)GetCurrentManager(managerType);
                if (manager == null)
                {
                    manager = new WeakMessageEventManager();
                    SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }

        protected override void StartListening(object source)
        {
            ((MessageProcessor)source).MessageReceived += OnMessageReceived;
        }

        protected override void StopListening(object source)
        {
            ((MessageProcessor)source).MessageReceived -= OnMessageReceived;
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DeliverEvent(sender, e);
        }
    }
}
