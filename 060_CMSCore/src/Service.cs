using System;
using System.Collections.Generic;

namespace CMS.Core
{
    /// <summary>
    /// Event log as a service: what callers resolved through <see cref="Service"/> write to.
    /// </summary>
    public interface IEventLogService
    {
        /// <summary>
        /// Logs the exception as an error event.
        /// </summary>
        void LogException(string source, string eventCode, Exception ex);


        /// <summary>
        /// Logs an error event.
        /// </summary>
        void LogError(string source, string eventCode, string eventDescription);
    }


    /// <summary>
    /// Gives the framework's services by their interface.
    /// </summary>
    public static class Service
    {
        private static readonly Dictionary<Type, object> mServices = new Dictionary<Type, object>
        {
            { typeof(IEventLogService), CoreServices.EventLog }
        };


        /// <summary>
        /// The service implementing the interface T.
        /// </summary>
        /// <exception cref="InvalidOperationException">No service implements T.</exception>
        public static T Resolve<T>()
        {
            object service;
            if (!mServices.TryGetValue(typeof(T), out service))
            {
                throw new InvalidOperationException("No service implements " + typeof(T).FullName + ".");
            }
            return (T)service;
        }
    }
}
