using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.SalesForce
{
    /// <summary>
    /// Represents exception thrown during SalesForce replication.
    /// </summary>
    public sealed class SalesForceReplicationException : SalesForceException
    {
        private readonly string[] mErrors;


        /// <summary>
        /// Gets the list of SalesForce replication errors.
        /// </summary>
        /// <returns>The list SalesForce replication errors.</returns>
        public IEnumerable<string> Errors
        {
            get
            {
                return mErrors.AsEnumerable();
            }
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="errors">Replication errors.</param>
        public SalesForceReplicationException(string message, IEnumerable<string> errors) : base(message)
        {
            // The errors are copied once, so later changes to the passed sequence do not alter
            // this exception. A null sequence throws ArgumentNullException here.
            mErrors = errors.ToArray();
        }
    }
}
