namespace CMS.Synchronization
{
    /// <summary>
    /// Interface for synchronized objects
    /// </summary>
    public interface ISynchronizedInfo
    {
        #region  Properties

        /// <summary>
        /// Object settings.
        /// </summary>
        ObjectSettingsInfo ObjectSettings
        {
            // Read-only here; implementers supply the settings record, none is set through this
            // contract.
            get;
        }
        #endregion
    }
}
