/*
 * Holds wizard state: a data class ID, the DataClassInfo loaded lazily for it, and a Hashtable of
 * columns. Changing ClassID drops both cached values, so they never belong to a previous class.
 */
using CMS.SettingsProvider;

namespace CMS.GalvoLix
{
    /// <summary>
    /// Holds the wizard information.
    /// </summary>
    public class KFInfo
    {
        #region "Private variables"

        DataClassInfo mClassInfoObj;
        int mClassID;
        System.Collections.Hashtable mColumns;

        #endregion

        #region "Public properties"

        /// <summary>
        /// Data class information object.
        /// </summary>
        public DataClassInfo ClassInfoObj 
        {
            get
            {
                if (this.mClassInfoObj == null)
                {
                    // Loaded on first read from ClassID. If the provider returns null, null is
                    // returned and the lookup runs again on the next read.
                    this.mClassInfoObj = DataClassInfoProvider.GetDataClass(this.ClassID);
                }
                return this.mClassInfoObj;
            }
        }

        /// <summary>
        /// ID of the data class.
        /// </summary>
        public int ClassID
        {
            get
            {
                return this.mClassID;
            }
            set
            {
                this.mClassID = value;
                this.mClassInfoObj = null;
                // The columns are cleared together with the class so they stay tied to the current
                // class; the next read of Columns starts empty.
                this.mColumns = null;
            }
        }

        /// <summary>
        /// Hashtable of ColumnInfo objects.
        /// </summary>
        public System.Collections.Hashtable Columns
        {
            get
            {
                if (this.mColumns == null)
                {
                    // Columns never returns null; assigning null only makes the next read create a
                    // fresh empty table.
                    this.mColumns = new System.Collections.Hashtable();
                }

                return this.mColumns;
            }
            set
            {
                this.mColumns = value;
            }
        }

        #endregion


    }
}
