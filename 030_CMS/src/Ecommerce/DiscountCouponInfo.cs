using System;
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization;

using CMS;
using CMS.Base;
using CMS.Core;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.EventLog;
using CMS.SiteProvider;
using CMS.DataEngine;
using CMS.LicenseProvider;
using CMS.Ecommerce;
using CMS.Localization;
using CMS.Synchronization;


// Registers the custom data container
[assembly: RegisterCustomClass("ecommerce.discountcoupon", typeof(DiscountCouponInfo))]

namespace CMS.Ecommerce
{
    /// <summary>
    /// DiscountCouponInfo data container class.
    /// </summary>
    [Serializable]
    public class DiscountCouponInfo : AbstractInfo<DiscountCouponInfo>, IItemDiscount
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.discountcoupon";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(DiscountCouponInfoProvider), OBJECT_TYPE, "ECommerce.DiscountCoupon", "DiscountCouponID", "DiscountCouponLastModified", "DiscountCouponGUID", "DiscountCouponCode", "DiscountCouponDisplayName", null, "DiscountCouponSiteID", null, null)
                                                                        {
                                                                            SynchronizationSettings =
                                                                            {
                                                                                LogSynchronization = SynchronizationTypeEnum.LogSynchronization,
                                                                                ObjectTreeLocations = new List<ObjectTreeLocation>()
                                                                                                      {
                                                                                                          new ObjectTreeLocation("##SITE##", "##ECOMMERCE##"),
                                                                                                          new ObjectTreeLocation("##GLOBAL##", "##ECOMMERCE##"),
                                                                                                      }
                                                                            },
                                                                            LogEvents = true,
                                                                            CheckDependenciesOnDelete = true,
                                                                            TouchCacheDependencies = true,
                                                                            ModuleName = ModuleName.ECOMMERCE,
                                                                            Feature = FeatureEnum.ECommerce,
                                                                            NameGloballyUnique = true,
                                                                            SupportsInvalidation = true,
                                                                            SupportsGlobalObjects = true,
                                                                            SupportsCloneToOtherSite = false,
                                                                            ImportExportSettings =
                                                                            {
                                                                                LogExport = true,
                                                                                IsExportable = true,
                                                                                ObjectTreeLocations = new List<ObjectTreeLocation>()
                                                                                                      {
                                                                                                          new ObjectTreeLocation("##SITE##", "##ECOMMERCE##"),
                                                                                                          new ObjectTreeLocation("##GLOBAL##", "##ECOMMERCE##"),
                                                                                                      }
                                                                            },
                                                                            ContinuousIntegrationSettings =
                                                                            {
                                                                                Enabled = true
                                                                            }
                                                                        };


        #endregion


        #region "Properties"

        /// <summary>
        /// Indicates if the discount coupon is invalidated and cannot be used any more.
        /// </summary>
        public virtual bool DiscountCouponIsExcluded
        {
            // The flag is stored separately from the validity dates, and IsValid does not read it.
            get
            {
                // Treated as false when the column holds no value.
                return GetBooleanValue("DiscountCouponIsExcluded", false);
            }
            set
            {
                SetValue("DiscountCouponIsExcluded", value);
            }
        }


        /// <summary>
        /// Discount coupon ID.
        /// </summary>
        public virtual int DiscountCouponID
        {
            get
            {
                // Returns 0 for a coupon that has not been saved yet.
                return GetIntegerValue("DiscountCouponID", 0);
            }
            set
            {
                SetValue("DiscountCouponID", value);
            }
        }


        /// <summary>
        /// Discount value.
        /// </summary>
        public virtual double DiscountCouponValue
        {
            get
            {
                // A value of zero or below makes ValidateDiscountCouponInternal reject the coupon.
                return GetDoubleValue("DiscountCouponValue", 0);
            }
            set
            {
                SetValue("DiscountCouponValue", value);
            }
        }


        /// <summary>
        /// Expiration date.
        /// </summary>
        public virtual DateTime DiscountCouponValidTo
        {
            get
            {
                // ZERO_TIME is returned for a null column and means there is no expiry date.
                return GetDateTimeValue("DiscountCouponValidTo", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                // A ZERO_TIME value is stored as null, so reading it back still gives ZERO_TIME
                // and means no limit.
                if (ValidationHelper.GetDateTime(value, DateTimeHelper.ZERO_TIME) == DateTimeHelper.ZERO_TIME)
                {
                    SetValue("DiscountCouponValidTo", null);
                }
                else
                {
                    SetValue("DiscountCouponValidTo", value);
                }
            }
        }


        /// <summary>
        /// Discount code.
        /// </summary>
        public virtual string DiscountCouponCode
        {
            get
            {
                return GetStringValue("DiscountCouponCode", "");
            }
            set
            {
                SetValue("DiscountCouponCode", value);
            }
        }


        /// <summary>
        /// Indicates if the the discount value is flat or percent from price.
        /// </summary>
        public virtual bool DiscountCouponIsFlatValue
        {
            get
            {
                // When true, the value is an amount; when false, it is a percent of the price.
                return GetBooleanValue("DiscountCouponIsFlatValue", false);
            }
            set
            {
                SetValue("DiscountCouponIsFlatValue", value);
            }
        }


        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string DiscountCouponDisplayName
        {
            get
            {
                return GetStringValue("DiscountCouponDisplayName", "");
            }
            set
            {
                SetValue("DiscountCouponDisplayName", value);
            }
        }


        /// <summary>
        /// Validity date.
        /// </summary>
        public virtual DateTime DiscountCouponValidFrom
        {
            get
            {
                return GetDateTimeValue("DiscountCouponValidFrom", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                // As with the expiry date, ZERO_TIME is stored as null and means no start limit.
                if (ValidationHelper.GetDateTime(value, DateTimeHelper.ZERO_TIME) == DateTimeHelper.ZERO_TIME)
                {
                    SetValue("DiscountCouponValidFrom", null);
                }
                else
                {
                    SetValue("DiscountCouponValidFrom", value);
                }
            }
        }


        /// <summary>
        /// Indicates if the discount coupon is valid - checkes validFrom and validTill data.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                // Both bounds are inclusive and use local time. Example: a coupon valid from the
                // 1st with no expiry is valid on the 1st and on every later day.
                return ((DiscountCouponValidFrom == DateTimeHelper.ZERO_TIME) || (DiscountCouponValidFrom <= DateTime.Now))
                    && ((DiscountCouponValidTo == DateTimeHelper.ZERO_TIME) || (DiscountCouponValidTo >= DateTime.Now));
            }
        }


        /// <summary>
        /// Coupon GUID.
        /// </summary>
        public virtual Guid DiscountCouponGUID
        {
            get
            {
                return GetGuidValue("DiscountCouponGUID", Guid.Empty);
            }
            set
            {
                // Guid.Empty is stored as null.
                SetValue("DiscountCouponGUID", value, Guid.Empty);
            }
        }


        /// <summary>
        /// Coupon last modified.
        /// </summary>
        public virtual DateTime DiscountCouponLastModified
        {
            get
            {
                return GetDateTimeValue("DiscountCouponLastModified", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                // ZERO_TIME is stored as null.
                SetValue("DiscountCouponLastModified", value, DateTimeHelper.ZERO_TIME);
            }
        }


        /// <summary>
        /// Coupon site ID.
        /// </summary>
        public virtual int DiscountCouponSiteID
        {
            get
            {
                return GetIntegerValue("DiscountCouponSiteID", 0);
            }
            set
            {
                // A site ID of 0 or less is stored as null, which makes the coupon global.
                SetValue("DiscountCouponSiteID", value, (value > 0));
            }
        }


        #endregion


        #region "Methods"


        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            DiscountCouponInfoProvider.DeleteDiscountCouponInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            DiscountCouponInfoProvider.SetDiscountCouponInfo(this);
        }


        /// <summary>
        /// Inserts the object as clone.
        /// </summary>
        protected override void InsertAsCloneInternal(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
            // A clone keeps the original code unless a new code is passed in this parameter.
            var parameters = settings.CustomParameters;
            if (parameters != null)
            {
                // Codes must be globally unique, so a clone usually needs a different code to be
                // inserted.
                DiscountCouponCode = ValidationHelper.GetString(parameters["ecommerce.discountcoupon.code"], DiscountCouponCode);
            }
            // The clone is inserted directly, without going through the base clone insert logic.
            Insert();
        }


        #region "IItemDiscount Members"


        /// <summary>
        /// Item discount type.
        /// </summary>
        public DiscountTypeEnum ItemDiscountType
        {
            get
            {
                // Always reports the coupon discount type; the setter ignores any value given to
                // it.
                return DiscountTypeEnum.DiscountCoupon;
            }
            set
            {
            }
        }


        /// <summary>
        /// Item discount ID.
        /// </summary>
        public string ItemDiscountID
        {
            get
            {
                // The integer ID is exposed as a string to satisfy the interface.
                return DiscountCouponID.ToString();
            }
            set
            {
                // A string that is not a number sets the ID to 0.
                DiscountCouponID = ValidationHelper.GetInteger(value, 0);
            }
        }


        /// <summary>
        /// Item discount display name.
        /// </summary>
        public string ItemDiscountDisplayName
        {
            get
            {
                return DiscountCouponDisplayName;
            }
            set
            {
                DiscountCouponDisplayName = value;
            }
        }


        /// <summary>
        /// Item discount value. It can be percent value or flat value.
        /// </summary>
        public double ItemDiscountValue
        {
            get
            {
                return DiscountCouponValue;
            }
            set
            {
                DiscountCouponValue = value;
            }
        }


        /// <summary>
        /// Item discount value is percent or flat.
        /// </summary>
        public bool ItemDiscountIsFlat
        {
            get
            {
                return DiscountCouponIsFlatValue;
            }
            set
            {
                DiscountCouponIsFlatValue = value;
            }
        }


        /// <summary>
        /// Indicates if the discount is global or site-related.
        /// </summary>
        public bool ItemDiscountIsGlobal
        {
            get
            {
                // Follows from the site ID; the setter ignores any value given to it.
                return IsGlobal;
            }
            set
            {
            }
        }


        /// <summary>
        /// Not used in the case of the Discount Coupons, always returns false.
        /// </summary>
        /// <param name="discount">Discount (other) to check whether it can be applied together with this discount</param>
        public bool ApplyTogetherWith(IItemDiscount discount)
        {
            // A coupon is never combined with another discount.
            return false;
        }


        /// <summary>
        /// Calculates the unit discount of the specified item using this discount.
        /// </summary>
        /// <param name="item">Item to calculate the discount of. This item does not have to be in the database yet.</param>
        /// <param name="basePrice">Base item price used to calculate discount. Unit price in the main currency is used if the parameter is zero.</param>
        public double CalculateUnitDiscount(ShoppingCartItemInfo item, double basePrice)
        {
            // A basePrice of 0 makes the provider use the item's unit price after discounts
            // instead.
            return DiscountCouponInfoProvider.CalculateUnitDiscount(item, this, basePrice);
        }

        #endregion


        /// <summary>
        /// Default constructor.
        /// </summary>
        public DiscountCouponInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor. Creates a new DiscountCouponInfo object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public DiscountCouponInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Constructor for de-serialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public DiscountCouponInfo(SerializationInfo info, StreamingContext context)
            : base(info, context, TYPEINFO)
        {
        }


        /// <summary>
        /// Checks permissions according to the given arguments.
        /// </summary>
        /// <param name="permission">Permission to check</param>
        /// <param name="siteName">Site name</param>
        /// <param name="userInfo">User info</param>
        /// <param name="exceptionOnFailure">Throw exception on failure?</param>
        /// <exception cref="PermissionCheckException">Thrown when the given permission is not allowed for current user and exception on failure is true.</exception>
        protected override bool CheckPermissionsInternal(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            // Used only in the modify branch, which throws its own exceptions.
            bool result;
            switch (permission)
            {
                case PermissionsEnum.Read:
                    // The helper throws itself when exceptionOnFailure is true.
                    return ECommerceHelper.IsUserAuthorizedForPermission("ReadDiscounts", siteName, userInfo, exceptionOnFailure);

                case PermissionsEnum.Create:
                case PermissionsEnum.Delete:
                case PermissionsEnum.Modify:
                    // Called with no exception flag, so the throw below picks the message from the
                    // coupon's scope.
                    result = DiscountCouponInfoProvider.IsUserAuthorizedToModifyDiscountCoupon(IsGlobal, siteName, userInfo);
                    if (exceptionOnFailure && !result)
                    {
                        if (IsGlobal)
                        {
                            // A global coupon reports the missing global modify permission.
                            throw new PermissionCheckException(TypeInfo.ModuleName, "EcommerceGlobalModify", siteName);
                        }
                        else
                        {
                            throw new PermissionCheckException(TypeInfo.ModuleName, "ModifyDiscounts", siteName);
                        }
                    }
                    return result;

                default:
                    // Other permissions fall back to the default rules of the base class.
                    return base.CheckPermissionsInternal(permission, siteName, userInfo, exceptionOnFailure);
            }
        }

        #endregion
    }
}
