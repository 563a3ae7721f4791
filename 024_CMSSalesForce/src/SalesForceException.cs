using System;

namespace CMS.SalesForce
{
    /// <summary>
    /// Represents general exception in CMS.SalesForce module.
    /// </summary>
    public class SalesForceException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public SalesForceException(string message) : base(message)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="innerException">The inner exception.</param>
        public SalesForceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
