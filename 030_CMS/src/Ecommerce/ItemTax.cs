using System;
using System.Runtime.Serialization;
using System.Security;

using CMS.Helpers;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Item tax.
    /// </summary>
    [Serializable]
    public class ItemTax : IItemTax
    {
        #region "Private variables"
        
        /// <summary>
        /// Item tax custom data.
        /// </summary>
        private ContainerCustomData mItemTaxCustomData;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Item tax ID.
        /// </summary>
        public string ItemTaxID
        {
            get;
            set;
        }


        /// <summary>
        /// Item tax display name.
        /// </summary>
        public string ItemTaxDisplayName
        {
            get;
            set;
        }


        /// <summary>
        /// Item tax value.
        /// </summary>
        public double ItemTaxValue
        {
            get;
            set;
        }


        /// <summary>
        /// Flag indicating whether item tax is part of global tax.
        /// </summary>
        public bool ItemTaxIsGlobal
        {
            get;
            set;
        }


        /// <summary>
        /// Flag indicating whether item tax should be zero if ID is supplied. Used if item has to be tax free if part of donation.
        /// </summary>
        public bool ItemTaxZeroIfIDSupplied
        {
            get;
            set;
        }
       
        
        /// <summary>
        /// Returns or sets the item tax custom data
        /// </summary>
        public ContainerCustomData ItemTaxCustomData
        {
            get
            {
                // Created lazily, so the getter never returns null.
                return mItemTaxCustomData ?? (mItemTaxCustomData = new ContainerCustomData());
            }
            set
            {
                mItemTaxCustomData = value;
            }
        }
        #endregion


        #region "Constructors"
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public ItemTax()
        {
        }


        /// <summary>
        /// Constructor used for deserialization.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public ItemTax(SerializationInfo info, StreamingContext context)
        {
            // Keys must match those written in GetObjectData; a missing key throws.
            ItemTaxID = (string)info.GetValue("ItemTaxID", typeof(string));
            ItemTaxDisplayName = (string)info.GetValue("ItemTaxDisplayName", typeof(string));
            ItemTaxValue = (double)info.GetValue("ItemTaxValue", typeof(double));
            ItemTaxIsGlobal = (bool)info.GetValue("ItemTaxIsGlobal", typeof(bool));
            ItemTaxZeroIfIDSupplied = (bool)info.GetValue("ItemTaxZeroIfIDSupplied", typeof(bool));
            // Assigned to the field directly, so a stored null stays until the next read creates a
            // container.
            mItemTaxCustomData = (ContainerCustomData)info.GetValue("ItemTaxCustomData", typeof(ContainerCustomData));
        }

        #endregion


        #region "Serialization"
        
        /// <summary>
        /// Object serialization method.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        [SecurityCritical]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ItemTaxID", ItemTaxID);
            info.AddValue("ItemTaxDisplayName", ItemTaxDisplayName);
            info.AddValue("ItemTaxValue", ItemTaxValue);
            info.AddValue("ItemTaxIsGlobal", ItemTaxIsGlobal);
            info.AddValue("ItemTaxZeroIfIDSupplied", ItemTaxZeroIfIDSupplied);
            // The field is written directly, so a container that was never created is stored as
            // null.
            info.AddValue("ItemTaxCustomData", mItemTaxCustomData);
        }
        #endregion
    }
}
