using System;

namespace CMS.CMSImportExport
{
    /// <summary>
    /// Progress process warning exception.
    /// </summary>
    public class WarningException : Exception
    {
        #region "Constructor"

        /// <summary>
        /// Exception constructor.
        /// </summary>
        public WarningException()
        {
        }

        #endregion
    }
}
