using CMS.GlobalHelper;

namespace CMS.DataEngine
{
    /// <summary>
    /// Threads of the application.
    /// </summary>
    public class CMSThread
    {
        /// <summary>
        /// Threads running now (health monitoring counter).
        /// </summary>
        public static CMSPerformanceCounter RunningThreads { get; } = new CMSPerformanceCounter();
    }
}
