using System;

namespace CMS.LicenseProvider
{
    /// <summary>
    /// A feature was requested that the licence of the domain does not grant.
    /// </summary>
    [Serializable]
    public class LicenseException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LicenseException(string message)
            : base(message)
        {
        }
    }
}
