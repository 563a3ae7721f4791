using CMS.SettingsProvider;
using CMS.DataEngine;
using CMS.DocumentEngine;

namespace CMS.UIControls
{
    /// <summary>
    /// Control for creating a new product.
    /// </summary>
    public interface INewProductControl
    {
        /// <summary>
        /// Class ID of the product.
        /// </summary>
        int ClassID
        {
            // The class ID and Node are settable so the hosting page can supply them before it
            // calls ValidateData and SaveData.
            get;
            set;
        }


        /// <summary>
        /// Product document node.
        /// </summary>
        TreeNode Node
        {
            get;
            set;
        }


        /// <summary>
        /// Product class.
        /// </summary>
        DataClassInfo ClassObj
        {
            // This is read-only and is exposed by the implementing control.
            get;
        }


        /// <summary>
        /// Validates the data.
        /// </summary>
        bool ValidateData();


        /// <summary>
        /// Saves the data.
        /// </summary>
        GeneralizedInfo SaveData();
    }
}
