using System;

using CMS.Base;

namespace CMS.UIControls
{
    /// <summary>
    /// Exception indicating error in the API Example.
    /// </summary>
    public class CMSAPIExampleException : CMSException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Exception message</param>
        public CMSAPIExampleException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Clone implementation.
        /// </summary>
        public override CMSException Clone()
        {
            // The copy carries only the message, so it is built through the single message
            // constructor.
            return new CMSAPIExampleException(Message);
        }
    }
}
