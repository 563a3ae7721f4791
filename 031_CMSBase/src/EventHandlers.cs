using System;

namespace CMS.Base
{
    /// <summary>
    /// An event with a part before and a part after the work. Subscribers attach to an instance; its StartEvent runs Before and returns a new handler of the started event, whose FinishEvent (or Dispose) runs After.
    /// </summary>
    public class AdvancedHandler<THandler, TArgs> : IDisposable
        where THandler : AdvancedHandler<THandler, TArgs>, new()
        where TArgs : CMSEventArgs
    {
        private AdvancedHandler<THandler, TArgs> mParent;

        /// <summary>
        /// Handlers run before the work.
        /// </summary>
        public event EventHandler<TArgs> Before;

        /// <summary>
        /// Handlers run after the work.
        /// </summary>
        public event EventHandler<TArgs> After;

        /// <summary>
        /// Arguments of the started event.
        /// </summary>
        public TArgs EventArguments { get; private set; }


        /// <summary>
        /// Starts the event: runs the Before handlers (when allowEvent) and returns the handler of the started event.
        /// </summary>
        public THandler StartEvent(TArgs e, bool allowEvent = true)
        {
            var handler = new THandler();
            handler.EventArguments = e;
            if (allowEvent)
            {
                Before?.Invoke(this, e);
                handler.mParent = this;
            }
            return handler;
        }


        /// <summary>
        /// Runs the After handlers of the started event (once).
        /// </summary>
        public void FinishEvent()
        {
            var parent = mParent;
            mParent = null;
            parent?.After?.Invoke(parent, EventArguments);
        }


        /// <summary>
        /// Finishes the event.
        /// </summary>
        public void Dispose()
        {
            FinishEvent();
        }
    }


    /// <summary>
    /// An event with one part: its handlers run in the order they were added.
    /// </summary>
    public class SimpleHandler<THandler, TArgs>
        where THandler : SimpleHandler<THandler, TArgs>
        where TArgs : CMSEventArgs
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
