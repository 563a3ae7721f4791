using System;

namespace CMS.ImportExport
{
    /// <summary>
    /// Represents exceptions throwned when temporary files cannot be deleted after error occured during package import.
    /// </summary>
    public class TemporaryFilesDeletionException : Exception
    {
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="TemporaryFilesDeletionException"/> class.
        /// </summary>
        public TemporaryFilesDeletionException()
        {
        }


        /// <summary>
        /// Initializes a new instance of the TemporaryFilesDeletionException class.  
        /// Use this if you want to give a specific error message along with the 
        /// exception.
        /// </summary>
        /// <param name="message">Specific Description of the Exception</param>
        public TemporaryFilesDeletionException(string message) : base(message)
        {
        }

        #endregion
    }
}
