using System;
using System.ComponentModel;

namespace CMS.DataEngine
{
    /// <summary>
    /// An event with a part before and a part after the work: the code doing the work raises
    /// Before, does it, then raises After, with the same arguments.
    /// </summary>
    public class AdvancedHandler<TArgs>
        where TArgs : EventArgs
    {
        /// <summary>
        /// Handlers run before the work.
        /// </summary>
        public event EventHandler<TArgs> Before;

        /// <summary>
        /// Handlers run after the work.
        /// </summary>
        public event EventHandler<TArgs> After;


        /// <summary>
        /// Runs the Before handlers in the order they were added.
        /// </summary>
        public TArgs RaiseBefore(object sender, TArgs e)
        {
            Before?.Invoke(sender, e);
            return e;
        }


        /// <summary>
        /// Runs the After handlers in the order they were added.
        /// </summary>
        public TArgs RaiseAfter(object sender, TArgs e)
        {
            After?.Invoke(sender, e);
            return e;
        }


        /// <summary>
        /// Runs the Before handlers and returns the started event, whose FinishEvent runs the After
        /// handlers.
        /// </summary>
        public EventScope StartEvent(TArgs e)
        {
            RaiseBefore(this, e);
            return new EventScope(this, e);
        }


        /// <summary>
        /// An event started by StartEvent.
        /// </summary>
        public class EventScope : IDisposable
        {
            private readonly AdvancedHandler<TArgs> mHandler;
            private readonly TArgs mArgs;


            internal EventScope(AdvancedHandler<TArgs> handler, TArgs e)
            {
                mHandler = handler;
                mArgs = e;
            }


            /// <summary>
            /// False when a Before handler cancelled the event (arguments that are CancelEventArgs
            /// with Cancel set).
            /// </summary>
            public bool CanContinue()
            {
                var cancel = mArgs as CancelEventArgs;
                return (cancel == null) || !cancel.Cancel;
            }


            /// <summary>
            /// Runs the After handlers.
            /// </summary>
            public void FinishEvent()
            {
                mHandler.RaiseAfter(mHandler, mArgs);
            }


            public void Dispose()
            {
            }
        }
    }


    /// <summary>
    /// An event with one part: its handlers run in the order they were added, each seeing what the
    /// previous ones set in the arguments.
    /// </summary>
    public class SimpleHandler<TArgs>
        where TArgs : EventArgs
    {
        /// <summary>
        /// Handlers of the event.
        /// </summary>
        public event EventHandler<TArgs> Execute;


        /// <summary>
        /// Runs the handlers with the arguments and returns them.
        /// </summary>
        public TArgs StartEvent(TArgs e)
        {
            Execute?.Invoke(this, e);
            return e;
        }
    }
}
