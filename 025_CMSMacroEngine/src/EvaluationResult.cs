namespace CMS.MacroEngine
{
    /// <summary>
    /// Result of a data source lookup or an evaluation.
    /// </summary>
    public class EvaluationResult
    {
        /// <summary>
        /// The value found.
        /// </summary>
        public object Result { get; set; }

        /// <summary>
        /// True if the name was found (the value may still be null).
        /// </summary>
        public bool Match { get; set; }
    }
}
