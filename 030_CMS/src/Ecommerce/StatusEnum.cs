namespace CMS.Ecommerce
{
    #region "Public enumerations"

    /// <summary>
    /// Statuses.
    /// </summary>
    public enum StatusEnum
    {
        /// <summary>
        /// Enabled.
        /// </summary>
        Enabled = 1,

        /// <summary>
        /// Disabled.
        /// </summary>
        Disabled = 2,

        /// <summary>
        /// Both - can be used for filtering.
        /// </summary>
        Both = 3
    }

    #endregion
}
