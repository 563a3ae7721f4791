using System;
using System.ComponentModel;
using CMS.UIControls;

namespace CMS.UIControls.AdminControls
{
    /// <summary>
    /// Interface for custom data user controls.
    /// </summary>
    public interface IDataUserControl
    {
        /// <summary>
        /// Reloads the control with the data.
        /// </summary>
        /// <param name="forceLoad">Indicates whether the data has to be forcedly loaded</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use CMS.UIControls.IDataUserControl instead.")]
        void ReloadData(bool forceLoad);
    }
}
