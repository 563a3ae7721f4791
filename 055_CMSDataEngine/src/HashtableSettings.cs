namespace CMS.DataEngine
{
    /// <summary>
    /// Which hashtables a provider keeps for its objects, and what it loads into them up front.
    /// </summary>
    public class HashtableSettings
    {
        /// <summary>
        /// Keeps objects by ID.
        /// </summary>
        public bool ID
        {
            get;
            set;
        }


        /// <summary>
        /// Keeps objects by code name.
        /// </summary>
        public bool Name
        {
            get;
            set;
        }


        /// <summary>
        /// Keeps objects by GUID.
        /// </summary>
        public bool GUID
        {
            get;
            set;
        }


        /// <summary>
        /// What is loaded up front.
        /// </summary>
        public LoadHashtableEnum Load
        {
            get;
            set;
        }
    }
}
