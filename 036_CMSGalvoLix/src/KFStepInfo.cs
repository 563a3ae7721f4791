namespace CMS.GalvoLix
{
    /// <summary>
    /// Information about a wizard step.
    /// </summary>
    public class KFStepInfo
    {
        #region "Private variables"

        private string mTitle = "";
        private string mHeader = "";
        private string mDescription = "";
        /// <summary>
        /// Must point to a control deriving from KenticoFactoryStep, or the wizard treats the step
        /// as not loaded.
        /// </summary>
        private string mControlPath = "";
        private string mName = "";

        #endregion

        #region "Public properties"

        /// <summary>
        /// Html title.
        /// </summary>
        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }

        /// <summary>
        /// Current step title.
        /// </summary>
        public string Header
        {
            get
            {
                return mHeader;
            }
            set
            {
                mHeader = value;
            }
        }

        /// <summary>
        /// Value that describes current step action.
        /// </summary>
        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        /// <summary>
        /// Relative path to the user controll.
        /// </summary>
        public string ControlPath
        {
            get
            {
                return mControlPath;
            }
            set
            {
                mControlPath = value;
            }
        }

        /// <summary>
        /// Name of the web control inside of wizard.
        /// </summary>
        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                this.mName = value;
            }
        }

        #endregion
    }
}
