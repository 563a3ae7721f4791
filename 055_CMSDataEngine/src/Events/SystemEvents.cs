using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Events of the application: Exception is raised for an error no page handled (Global.asax
    /// Application_Error).
    /// </summary>
    public static class SystemEvents
    {
        public static readonly SimpleHandler<SystemEventArgs> Exception = new SimpleHandler<SystemEventArgs>();
    }


    /// <summary>
    /// Arguments of a system event: the exception.
    /// </summary>
    public class SystemEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
    }
}
