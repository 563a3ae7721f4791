using System;

using CMS.EventLog;

namespace CMS.TranslationServices
{
    /// <summary>
    /// Helper methods of the translation services.
    /// </summary>
    public static class TranslationServiceHelper
    {
        /// <summary>
        /// Logs the exception of a translation service to the event log.
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void LogEvent(Exception ex)
        {
            EventLogProvider.LogException("TranslationServices", "EXCEPTION", ex);
        }
    }
}
