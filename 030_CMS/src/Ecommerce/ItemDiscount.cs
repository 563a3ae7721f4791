using System;
using System.Runtime.Serialization;
using System.Security;

using CMS.Helpers;

namespace CMS.Ecommerce
{    
    /// <summary>
    /// Serializable class for storing additional information about item discount used for calculation.
    /// </summary>
    [Serializable]
    public class ItemDiscount : IItemDiscount
    {
        #region "Private variables"
        
        /// <summary>
        /// Defaults to CustomDiscount unless a caller or the deserializer sets another type.
        /// </summary>
        private DiscountTypeEnum mItemDiscountType = DiscountTypeEnum.CustomDiscount;
        
        /// <summary>
        /// Item discount custom data.
        /// </summary>
        private ContainerCustomData mItemDiscountCustomData;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Item discount type.
        /// </summary>
        public DiscountTypeEnum ItemDiscountType
        {
            get
            {
                return mItemDiscountType;
            }
            set
            {
                mItemDiscountType = value;
            }
        }


        /// <summary>
        /// Item discount ID - String used for evaluation of applying more discounts.
        /// </summary>
        public string ItemDiscountID
        {
            get;
            set;
        }


        /// <summary>
        /// Item discount display name.
        /// </summary>
        public string ItemDiscountDisplayName
        {
            get;
            set;
        }


        /// <summary>
        /// Item discount value.
        /// </summary>
        public double ItemDiscountValue
        {
            get;
            set;
        }


        /// <summary>
        /// Flag indicating whether item discount value is flat value.
        /// </summary>
        public bool ItemDiscountIsFlat
        {
            get;
            set;
        }


        /// <summary>
        /// Item discount is global - there is not catalog discount assigned, it's global order discount.
        /// </summary>
        public bool ItemDiscountIsGlobal
        {
            get;
            set;
        }


        /// <summary>
        /// Returns flag if it is possible to use this discount together with specified discount.
        /// </summary>
        /// <param name="discount">Compared discount</param>
        public bool ApplyTogetherWith(IItemDiscount discount)
        {
            // Always false, so this discount never combines with another.
            return false;
        }



        /// <summary>
        /// Calculates and returns a single unit discount for the given item for this discount
        /// </summary>
        /// <param name="item">The item in the cart</param>
        /// <param name="basePrice">Explicit price to apply the discount to. If zero, the one in the item is used</param>
        /// <returns>Unit discount amount in main currency. Example: unit price in main currency is 10 USD, discount is 50% flat: return will be 5 USD</returns>
        public double CalculateUnitDiscount(ShoppingCartItemInfo item, double basePrice)
        {
            // A basePrice of zero means the item's own unit price after discount is used.
            return ItemDiscountProvider.CalculateUnitDiscount(item, this, basePrice);
        }

        /// <summary>
        /// Returns or sets the item tax custom data
        /// </summary>
        public ContainerCustomData ItemDiscountCustomData
        {
            get
            {
                // Created lazily, so the getter never returns null; a null set is replaced by an
                // empty container on the next read.
                return mItemDiscountCustomData ?? (mItemDiscountCustomData = new ContainerCustomData());
            }
            set
            {
                mItemDiscountCustomData = value;
            }
        }
        #endregion


        #region "Constructors"

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public ItemDiscount()
        {
        }


        /// <summary>
        /// Constructor used for deserialization.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public ItemDiscount(SerializationInfo info, StreamingContext context)
        {
            // Every key read here must be written by GetObjectData under the same name; a missing
            // key makes GetValue throw.
            mItemDiscountType = (DiscountTypeEnum)info.GetValue("ItemDiscountType", typeof(DiscountTypeEnum));
            ItemDiscountID = (string)info.GetValue("ItemDiscountID", typeof(string));
            ItemDiscountDisplayName = (string)info.GetValue("ItemDiscountDisplayName", typeof(string));
            ItemDiscountValue = (double)info.GetValue("ItemDiscountValue", typeof(double));
            ItemDiscountIsFlat = (bool)info.GetValue("ItemDiscountIsFlat", typeof(bool));
            ItemDiscountIsGlobal = (bool)info.GetValue("ItemDiscountIsGlobal", typeof(bool));
            // Goes through the property setter; a null stored value stays null until the next read
            // creates a container.
            ItemDiscountCustomData = (ContainerCustomData)info.GetValue("ItemDiscountCustomData", typeof(ContainerCustomData));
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
            info.AddValue("ItemDiscountType", mItemDiscountType);
            info.AddValue("ItemDiscountID", ItemDiscountID);
            info.AddValue("ItemDiscountDisplayName", ItemDiscountDisplayName);
            info.AddValue("ItemDiscountValue", ItemDiscountValue);
            info.AddValue("ItemDiscountIsFlat", ItemDiscountIsFlat);
            info.AddValue("ItemDiscountIsGlobal", ItemDiscountIsGlobal);
            // The getter is used, so an empty container is stored even when none was ever
            // assigned.
            info.AddValue("ItemDiscountCustomData", ItemDiscountCustomData);
        }

        #endregion
    }
}
