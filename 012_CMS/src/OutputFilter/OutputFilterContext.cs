namespace CMS.OutputFilter
{
    /// <summary>
    /// Output filter values of the current request.
    /// </summary>
    public static class OutputFilterContext
    {
        /// <summary>
        /// Whether the output of the request is logged to the file (OutputHelper.LogCurrentOutputToFile).
        /// </summary>
        public static bool LogCurrentOutputToFile
        {
            get { return OutputHelper.LogCurrentOutputToFile; }
            set { OutputHelper.LogCurrentOutputToFile = value; }
        }
    }
}
