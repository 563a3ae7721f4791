namespace CMS.GlobalHelper
{
    /// <summary>
    /// Provides quick access to useful information about system.
    /// </summary>
    public static class SystemHelper
    {
        /// <summary>
        /// Returns true if the assembly is compiled in debug mode.
        /// </summary>
        public const bool IsAssemblyDebug = false;

        /// <summary>
        /// Returns true when a web project is compiled in debug mode.
        /// </summary>
        public static bool IsWebProjectDebug = false;


        /// <summary>
        /// Gets the amount of virtual memory current app is using.
        /// </summary>
        public static long GetVirtualMemorySize()
        {
            // A new Process object is fetched on every call because its values are captured when
            // first read and stay fixed until it is refreshed.
            System.Diagnostics.Process cp = System.Diagnostics.Process.GetCurrentProcess();
            return cp.VirtualMemorySize64;
        }


        /// <summary>
        /// Gets the amount of physical memory current app is using.
        /// </summary>
        public static long GetWorkingSetSize()
        {
            System.Diagnostics.Process cp = System.Diagnostics.Process.GetCurrentProcess();
            // The result is in bytes, for example 104857600 for 100 MB.
            return cp.WorkingSet64;
        }


        /// <summary>
        /// Gets the amount of physical memory current app has used during its lifetime.
        /// </summary>
        public static long GetPeakWorkingSetSize()
        {
            // The peak covers the whole process since it started, so it can include memory used
            // before the current application domain loaded, and it never goes down.
            System.Diagnostics.Process cp = System.Diagnostics.Process.GetCurrentProcess();
            return cp.PeakWorkingSet64;
        }
    }
}
