/// <summary>
/// Process types for tasks.
/// </summary>
public enum IntegrationProcessTypeEnum
{
    /// <summary>
    /// Default (from settings key) 
    /// </summary>
    Default = 0,

    /// <summary>
    /// Skip on error
    /// </summary>
    SkipOnce = 1,

    /// <summary>
    /// Skip successfully processed data on error
    /// </summary>
    SkipOnError = 2,

    /// <summary>
    /// Delete successfully processed data on error
    /// </summary>
    DeleteOnError = 3,

    /// <summary>
    /// Error on error
    /// </summary>
    Error = 4,
}
