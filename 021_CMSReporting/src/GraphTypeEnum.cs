namespace CMS.Reporting
{
    /// <summary>
    /// Graph types
    /// </summary>
    public enum GraphTypeEnum
    {
        /// <summary>
        /// Bar graph
        /// </summary>
        Bar,
        /// <summary>
        /// Pie graph
        /// </summary>
        Pie,
        /// <summary>
        /// Bar graph - stack values
        /// </summary>
        BarStack,
        /// <summary>
        /// Bar graph - stack values in percentage
        /// </summary>
        BarPercentStack,
        /// <summary>
        /// Bar graph - overlay
        /// </summary>
        BarOverlay,
        /// <summary>
        /// Line graph
        /// </summary>
        Line
    }
}
