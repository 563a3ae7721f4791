/*
 * Relays the ASP.NET request pipeline events of every HttpApplication to a set of static events,
 * so that code anywhere in the process can subscribe once and see all requests. Init runs for each
 * application instance ASP.NET creates and attaches the private app_* handlers, and each handler
 * invokes the matching static delegate field when it has subscribers. Subscribing and
 * unsubscribing go through lock-free compare-exchange loops on those shared fields. Init also
 * records whether the integrated-pipeline MapRequestHandler events could be hooked and that the
 * module is registered, while IsPrecompiledWebsite lazily checks the disk once and caches the
 * answer.
 */
namespace CMS.CMSHelper
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Web;

    using CMS.EventLog;
    using CMS.GlobalHelper;
    using CMS.PortalEngine;

    /// <summary>
    /// Module for HTTP request processing.
    /// </summary>
    public class CMSApplicationModule : IHttpModule
    {
        #region "Variables"

        /// <summary>
        /// Backing delegates for the static events below; being static, they are shared by all
        /// application instances, and each is null while it has no subscribers.
        /// </summary>
        private static EventHandler mAcquireRequestState;
        private static EventHandler mAuthenticateRequest;
        private static EventHandler mAuthorizeRequest;
        private static EventHandler mBeginRequest;
        private static EventHandler mEndRequest;
        private static EventHandler mMapRequestHandler;
        private static EventHandler mPostMapRequestHandler;
        private static EventHandler mPreSendRequestHeaders;

        /// <summary>
        /// Cache for IsPrecompiledWebsite: null until the first read performs the file check, then
        /// holds that result for the life of the AppDomain.
        /// </summary>
        private static bool? mIsPrecompiledWebsite = null;

        #endregion


        #region "Events"

        /// <summary>
        /// Occurs before a request is executed.
        /// </summary>
        public static event EventHandler AcquireRequestState
        {
            // Lock-free subscribe: read the current list, build a combined list, and store it only
            // if the field still holds the list that was read; if another thread changed it
            // meanwhile, CompareExchange returns the newer list and the loop retries on it, so no
            // concurrent subscription is lost.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mAcquireRequestState;
                do
                {
                    comparison = current;
                    // Delegate.Combine with a null first argument yields the new handler alone,
                    // which is how the first subscriber turns the field from null into a delegate.
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mAcquireRequestState, handler, comparison);
                }
                while (current != comparison);
            }
            // Mirror of add: Delegate.Remove drops the last matching occurrence of the handler,
            // returns null once the list is empty, and leaves the list unchanged when the handler
            // was never added, in which case the exchange still succeeds and the loop ends.
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mAcquireRequestState;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mAcquireRequestState, handler, comparison);
                }
                while (current != comparison);
            }
        }

        /// <summary>
        /// Occurs for each HTTP request for authentication to be performed.
        /// </summary>
        public static event EventHandler AuthenticateRequest
        {
            // Same compare-exchange retry as AcquireRequestState, applied to mAuthenticateRequest.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mAuthenticateRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mAuthenticateRequest, handler, comparison);
                }
                while (current != comparison);
            }
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mAuthenticateRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mAuthenticateRequest, handler, comparison);
                }
                while (current != comparison);
            }
        }

        /// <summary>
        /// Occurs when the security module has established the current user's identity.
        /// </summary>
        public static event EventHandler AuthorizeRequest
        {
            // Same compare-exchange retry, applied to mAuthorizeRequest.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mAuthorizeRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mAuthorizeRequest, handler, comparison);
                }
                while (current != comparison);
            }
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mAuthorizeRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mAuthorizeRequest, handler, comparison);
                }
                while (current != comparison);
            }
        }

        /// <summary>
        /// Occurs as the first event in the HTTP pipeline chain of execution when ASP.NET responds to a request.
        /// </summary>
        public static event EventHandler BeginRequest
        {
            // Same compare-exchange retry, applied to mBeginRequest.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mBeginRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mBeginRequest, handler, comparison);
                }
                while (current != comparison);
            }
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mBeginRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mBeginRequest, handler, comparison);
                }
                while (current != comparison);
            }
        }

        /// <summary>
        /// Occurs as the last event in the HTTP pipeline chain of execution when ASP.NET responds to a request.
        /// </summary>
        public static event EventHandler EndRequest
        {
            // Same compare-exchange retry, applied to mEndRequest.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mEndRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mEndRequest, handler, comparison);
                }
                while (current != comparison);
            }
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mEndRequest;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mEndRequest, handler, comparison);
                }
                while (current != comparison);
            }
        }

        /// <summary>
        /// Occurs when the handler is selected to respond to the request.
        /// </summary>
        public static event EventHandler MapRequestHandler
        {
            // Same compare-exchange retry, applied to mMapRequestHandler; these subscribers are
            // raised from a different pipeline event depending on how Init hooked them.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mMapRequestHandler;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mMapRequestHandler, handler, comparison);
                }
                while (current != comparison);
            }
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mMapRequestHandler;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mMapRequestHandler, handler, comparison);
                }
                while (current != comparison);
            }
        }

        /// <summary>
        /// Post MapRequestHandler event.
        /// </summary>
        public static event EventHandler PostMapRequestHandler
        {
            // Same compare-exchange retry, applied to mPostMapRequestHandler; these subscribers
            // are only raised when Init managed to hook the integrated-mode event.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mPostMapRequestHandler;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mPostMapRequestHandler, handler, comparison);
                }
                while (current != comparison);
            }
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mPostMapRequestHandler;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mPostMapRequestHandler, handler, comparison);
                }
                while (current != comparison);
            }
        }

        /// <summary>
        /// Occurs just before ASP.NET sends HTTP headers to the client.
        /// </summary>
        public static event EventHandler PreSendRequestHeaders
        {
            // Same compare-exchange retry, applied to mPreSendRequestHeaders.
            add
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mPreSendRequestHeaders;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Combine(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mPreSendRequestHeaders, handler, comparison);
                }
                while (current != comparison);
            }
            remove
            {
                EventHandler handler;
                EventHandler comparison;
                var current = CMSApplicationModule.mPreSendRequestHeaders;
                do
                {
                    comparison = current;
                    handler = (EventHandler)Delegate.Remove(comparison, value);
                    current = Interlocked.CompareExchange(ref CMSApplicationModule.mPreSendRequestHeaders, handler, comparison);
                }
                while (current != comparison);
            }
        }

        #endregion


        #region "Properties"

        /// <summary>
        /// Determines whether the web project is precompiled
        /// </summary>
        public static bool IsPrecompiledWebsite
        {
            get
            {
                // The check is not synchronized, so two first reads at the same time may both
                // touch the disk; each then stores its own result and later reads return the
                // cached value.
                if (mIsPrecompiledWebsite == null)
                {
                    // Determine whether the PortalTemplate.aspx file exists in the root.
                    // It is typically not deployed when the app is precompiled, examining 
                    //  the files rather than the directory ensures that empty directories do not confuse the check
                    mIsPrecompiledWebsite = !CMS.IO.File.Exists(URLHelper.GetPhysicalPath("~/CMSPages/PortalTemplate.aspx.cs"));
                }

                // Safe to read .Value here because the branch above always assigns a value when
                // the cache was null.
                return mIsPrecompiledWebsite.Value;
            }
        }


        /// <summary>
        /// Determines whether module is used in integrated mode (IIS 7.0+).
        /// </summary>
        public static bool IsIntegratedMode
        {
            // Set to true by Init only when both integrated-mode events were hooked without an
            // exception; it stays false otherwise, and derived modules may set it through the
            // protected setter.
            get;
            protected set;
        }


        /// <summary>
        /// Determines whether module is registered in application.
        /// </summary>
        public static bool ApplicationRegistered
        {
            // Set to true at the end of Init and never reset here, so it stays true once any
            // application instance has initialized the module.
            get;
            protected set;
        }

        #endregion


        #region "Public methods (hooked to all events)"

        /// <summary>
        /// Inits module.
        /// </summary>
        /// <param name="app">HTTP application</param>
        public void Init(HttpApplication app)
        {
            // Hook up 
            app.AcquireRequestState += new EventHandler(app_AcquireRequestState);
            // Init runs once per HttpApplication instance, and each instance forwards to the same
            // static handlers, so a subscriber to the static events receives events from every
            // instance, with sender identifying which one.
            app.AuthenticateRequest += new EventHandler(app_AuthenticateRequest);
            app.AuthorizeRequest += new EventHandler(app_AuthorizeRequest);
            app.BeginRequest += new EventHandler(app_BeginRequest);
            app.EndRequest += new EventHandler(app_EndRequest);
            app.PreSendRequestHeaders += new EventHandler(app_PreSendRequestHeaders);

            // Try to hook the map request handler for integrated mode
            try
            {
                // Subscribing to MapRequestHandler and PostMapRequestHandler throws when the
                // application is not running in the IIS integrated pipeline; if this line throws,
                // the next one is never reached.
                app.MapRequestHandler += new EventHandler(app_MapRequestHandler);
                app.PostMapRequestHandler += new EventHandler(app_PostMapRequestHandler);

                // Reached only when both integrated-mode subscriptions succeeded.
                IsIntegratedMode = true;
            }
            catch
            {
                // Fallback for the classic pipeline: MapRequestHandler subscribers are raised
                // during AuthorizeRequest instead. Because app_AuthorizeRequest was attached
                // earlier, AuthorizeRequest subscribers run before them, and PostMapRequestHandler
                // subscribers are never raised in this mode.
                app.AuthorizeRequest += new EventHandler(app_MapRequestHandler);
            }

            // Set after both branches, so registration is recorded whether or not integrated mode
            // was detected.
            ApplicationRegistered = true;
        }


        /// <summary>
        /// Performs additional work after the lifetime of the module.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion


        #region "Event passing"

        /// <summary>
        /// Fires application PostMapRequestHandler event
        /// </summary>
        private static void app_PostMapRequestHandler(object sender, EventArgs e)
        {
            // Skips the call while nobody has subscribed, since invoking a null delegate would
            // throw.
            if (mPostMapRequestHandler != null)
            {
                // Forwards sender and arguments unchanged to every subscriber in subscription
                // order; an exception thrown by a subscriber stops the rest and propagates into
                // the request pipeline.
                mPostMapRequestHandler(sender, e);
            }
        }


        /// <summary>
        /// Fires application MapRequestHandler event
        /// </summary>
        private static void app_MapRequestHandler(object sender, System.EventArgs e)
        {
            // Raised from the application's MapRequestHandler event in integrated mode, or from
            // AuthorizeRequest when Init took the fallback path.
            if (mMapRequestHandler != null)
            {
                // Same forwarding as the other handlers: sender is the HttpApplication raising the
                // event.
                mMapRequestHandler(sender, e);
            }
        }


        /// <summary>
        /// Fires application EndRequest event
        /// </summary>
        private static void app_EndRequest(object sender, System.EventArgs e)
        {
            // Skips the call when EndRequest has no subscribers.
            if (mEndRequest != null)
            {
                // Runs at the end of each request, after the handler has executed.
                mEndRequest(sender, e);
            }
        }


        /// <summary>
        /// Fires application BeginRequest event
        /// </summary>
        private static void app_BeginRequest(object sender, System.EventArgs e)
        {
            // Skips the call when BeginRequest has no subscribers.
            if (mBeginRequest != null)
            {
                // Runs first in the pipeline, before authentication and authorization subscribers
                // are called.
                mBeginRequest(sender, e);
            }
        }


        /// <summary>
        /// Fires application AuthorizeRequest event
        /// </summary>
        private static void app_AuthorizeRequest(object sender, System.EventArgs e)
        {
            // Skips the call when AuthorizeRequest has no subscribers.
            if (mAuthorizeRequest != null)
            {
                // In classic mode this runs before the MapRequestHandler subscribers that Init
                // attached to the same application event.
                mAuthorizeRequest(sender, e);
            }
        }


        /// <summary>
        /// Fires application AuthenticateRequest event
        /// </summary>
        private static void app_AuthenticateRequest(object sender, System.EventArgs e)
        {
            // Skips the call when AuthenticateRequest has no subscribers.
            if (mAuthenticateRequest != null)
            {
                // Runs before authorization, when the user's identity is being established.
                mAuthenticateRequest(sender, e);
            }
        }


        /// <summary>
        /// Fires application AcquireRequestState event
        /// </summary>
        private static void app_AcquireRequestState(object sender, System.EventArgs e)
        {
            // Skips the call when AcquireRequestState has no subscribers.
            if (mAcquireRequestState != null)
            {
                // Runs once ASP.NET has loaded the request's session state, so subscribers can use
                // it.
                mAcquireRequestState(sender, e);
            }
        }


        /// <summary>
        /// Fires application PreSendRequestHeaders event
        /// </summary>
        private static void app_PreSendRequestHeaders(object sender, System.EventArgs e)
        {
            // Skips the call when PreSendRequestHeaders has no subscribers.
            if (mPreSendRequestHeaders != null)
            {
                // Runs just before headers are sent to the client; subscribers can still change
                // response headers at this point.
                mPreSendRequestHeaders(sender, e);
            }
        }

        #endregion
    }
}
