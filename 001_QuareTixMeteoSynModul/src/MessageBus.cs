using System;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Singleton class for handling any object throughout the program
    /// </summary>
    /// <typeparam name="T">This will usually be a string which will contain the address/id or any other identifying info</typeparam>
    public class MessageBus<T>
    {
        #region Singleton
        private static MessageBus<T> _instance;
        private static readonly object _lock = new Object();

        protected MessageBus()
        {

        }

        public static MessageBus<T> Instance
        {
            get
            {
                // The lock makes only one instance per type argument; each closed generic type has
                // its own instance and lock.
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new MessageBus<T>();
                    }
                    return _instance;
                }
            }
        }
        #endregion

        private event EventHandler<MessageBusEventArgs<T>> MessageBusEvent;
        public event EventHandler<MessageBusEventArgs<T>> MessageReceiver
        {
            // Synchronized locks on the bus instance, so adding and removing handlers from several
            // threads do not lose subscriptions.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { MessageBusEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { MessageBusEvent -= value; }
        }

        public void SendMessage(object sender, T Message)
        {
            // Sending reads the event once without that lock; a handler removed on another thread
            // in between can still be called once.
            var handlers = MessageBusEvent;
            if (handlers != null)
            {
                // Handlers run on the sender's thread, one after another; an exception stops the
                // remaining handlers.
                handlers(sender, new MessageBusEventArgs<T>(Message));
            }
        }
    }

    /// <summary>
    /// Event args that contain the generic type
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MessageBusEventArgs<T> : EventArgs
    {
        private T _Message;

        public T Message
        {
            get { return _Message; }
            private set { _Message = value; }
        }

        public MessageBusEventArgs(T Message)
        {
            this.Message = Message;
        }
    }
}
