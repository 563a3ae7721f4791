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
        Both = 3,

        /// <summary>
        /// All objects (same as Both).
        /// </summary>
        All = Both,

        /// <summary>
        /// Only the enabled objects (same as Enabled).
        /// </summary>
        OnlyEnabled = Enabled,

        /// <summary>
        /// Only the disabled objects (same as Disabled).
        /// </summary>
        OnlyDisabled = Disabled
    }

    #endregion
}
