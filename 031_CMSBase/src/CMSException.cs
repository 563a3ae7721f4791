using System;

namespace CMS.Base
{
    /// <summary>
    /// Base of the system's exceptions.
    /// </summary>
    public class CMSException : Exception
    {
        /// <summary>
        /// Exception with the message.
        /// </summary>
        public CMSException(string message)
            : base(message)
        {
        }


        /// <summary>
        /// Copy of the exception.
        /// </summary>
        public virtual CMSException Clone()
        {
            return new CMSException(Message);
        }
    }
}
