using System;

using CMS.Base;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Class to wrap calls to Provider classes of Discount
    /// </summary>
    /// <remarks>This class is intended to be used where a Discount object needs to be returned from a method, but
    /// it's not a priori known whether it's a DiscountInfo or MultiBuyDiscountInfo
    /// </remarks>
    public sealed class Discount
    {
        /// <summary>
        /// Exactly one of multiBuyDiscount and discount is set after construction; every property
        /// branches on which one is non-null.
        /// </summary>
        private readonly MultiBuyDiscountInfo multiBuyDiscount;
        private readonly DiscountInfo discount;
        private readonly ICanUseDiscountCoupons discountWithCoupons;
        /// <summary>
        /// Shared view of whichever wrapped object is set, used for the generalized fields (ID,
        /// names, GUID, site) common to both types.
        /// </summary>
        private readonly BaseInfo baseInfo;

        /// <summary>
        /// Infrastructure
        /// </summary>
        public Discount(Object discount)
        {
            // Null is rejected here, so baseInfo is never null afterwards; the implicit
            // conversions map null to null instead of calling this constructor.
            if (discount == null)
            {
                throw new ArgumentNullException("discount");
            }

            // MultiBuyDiscountInfo is tested first, so an object matching both types is treated as
            // a multi-buy discount.
            if (discount is MultiBuyDiscountInfo)
            {
                this.multiBuyDiscount = discount as MultiBuyDiscountInfo;
                baseInfo = this.multiBuyDiscount;
            }
            else if (discount is DiscountInfo)
            {
                this.discount = discount as DiscountInfo;
                baseInfo = this.discount;
            }
            else
            {
                // Any other type fails here instead of leaving both wrapped fields null.
                throw new InvalidCastException(String.Format("Cannot cast from {0} type to CMS.Ecommerce.Discount", discount.GetType()));
            }

            // Null when the wrapped type does not implement ICanUseDiscountCoupons; coupon members
            // then report false.
            discountWithCoupons = baseInfo as ICanUseDiscountCoupons;
        }

        /// <summary>
        /// DiscountID
        /// </summary>
        public Int32 DiscountID
        {
            get
            {
                return baseInfo.Generalized.ObjectID;
            }
        }


        /// <summary>
        /// Discount display name, displayed in shopping application.
        /// </summary>
        public String DiscountDisplayName
        {
            get
            {
                return baseInfo.Generalized.ObjectDisplayName;
            }
        }


        /// <summary>
        /// Discount name, must contain only valid code name characters.
        /// </summary>
        public String DiscountName
        {
            get
            {
                return baseInfo.Generalized.ObjectCodeName;
            }
        }


        /// <summary>
        /// DiscountDescription
        /// </summary>
        public String DiscountDescription
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountDescription;
                }
                else
                {
                    return multiBuyDiscount.MultiBuyDiscountDescription;
                }
            }
        }


        /// <summary>
        /// Determines whether the discount is enabled.
        /// </summary>
        public Boolean DiscountEnabled
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountEnabled;
                }

                return multiBuyDiscount.MultiBuyDiscountEnabled;
            }
        }


        /// <summary>
        /// Defines whether the discount value is fixed or percentage based
        /// </summary>
        public Boolean DiscountIsFlat
        {
            get
            {
                // A multi-buy discount always reports false, whatever its own settings.
                return (multiBuyDiscount == null) && discount.DiscountIsFlat;
            }
        }


        /// <summary>
        /// The discount value
        /// </summary>
        public Double DiscountValue
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountValue;
                }
                else
                {
                    // Multi-buy discounts expose no single value here, so zero is returned.
                    return 0d;
                }
            }
        }

        /// <summary>
        /// Determines whether discount uses coupon codes
        /// </summary>
        public bool DiscountUsesCoupons
        {
            get
            {
                // False when the wrapped object has no coupon support, rather than throwing.
                return (discountWithCoupons != null) && discountWithCoupons.DiscountUsesCoupons;
            }
        }

        /// <summary>
        /// Date from which the discount will be valid.
        /// </summary>
        public DateTime DiscountValidFrom
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountValidFrom;
                }
                else
                {
                    return multiBuyDiscount.MultiBuyDiscountValidFrom;
                }
            }
        }


        /// <summary>
        /// Date to which the discount will be valid.
        /// </summary>
        public DateTime DiscountValidTo
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountValidTo;
                }
                else
                {
                    return multiBuyDiscount.MultiBuyDiscountValidTo;
                }
            }
        }


        /// <summary>
        /// If true, applies discounts cumulatively. Otherwise stops after the discount is applied.
        /// </summary>
        public Boolean DiscountApplyFurtherDiscounts
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountApplyFurtherDiscounts;
                }
                else
                {
                    return multiBuyDiscount.MultiBuyDiscountApplyFurtherDiscounts;
                }
            }
        }


        /// <summary>
        /// DiscountOrder
        /// </summary>
        public Double DiscountOrder
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountOrder;
                }
                else
                {
                    // For multi-buy discounts the priority is what sorts them alongside standard
                    // discounts.
                    return multiBuyDiscount.MultiBuyDiscountPriority;
                }
            }
        }


        /// <summary>
        /// Specifies whether the discount applies only to customers of specified roles.
        /// </summary>
        public DiscountCustomerEnum DiscountCustomerRestriction
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountCustomerRestriction;
                }
                else
                {
                    return multiBuyDiscount.MultiBuyDiscountCustomerRestriction;
                }
            }
        }


        /// <summary>
        /// A list of semicolon-separated roles. Only users from these roles can get the discount. This is used when the DiscountCustomerRestriction attribute is set to DiscountOnlyRoles.
        /// </summary>
        public String DiscountRoles
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountRoles;
                }
                else
                {
                    return multiBuyDiscount.MultiBuyDiscountRoles;
                }
            }
        }


        /// <summary>
        /// GUID
        /// </summary>
        public Guid DiscountGUID
        {
            get
            {
                return baseInfo.Generalized.ObjectGUID;
            }
        }


        /// <summary>
        /// DiscountLastModified
        /// </summary>
        public DateTime DiscountLastModified
        {
            get
            {
                return baseInfo.Generalized.ObjectLastModified;
            }
        }


        /// <summary>
        /// Site ID. This attribute is set automatically.
        /// </summary>
        public Int32 DiscountSiteID
        {
            get
            {
                return baseInfo.Generalized.ObjectSiteID;
            }
        }


        /// <summary>
        /// Gets the value indicating whether the discount is valid.
        /// </summary>
        public Boolean IsValid
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.IsValid;
                }

                return multiBuyDiscount.IsValid;
            }
        }


        /// <summary>
        /// Gets the value indicating whether the discount is running.
        /// </summary>
        public Boolean IsRunning
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.IsRunning;
                }

                return multiBuyDiscount.IsRunning;
            }
        }


        /// <summary>
        /// Gets the information object representing collection of discount coupon codes,
        /// basing on current settings of the discount (<see cref="DiscountUsesCoupons"/>).
        /// </summary>
        public IInfoObjectCollection CouponCodes
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.CouponCodes;
                }

                return multiBuyDiscount.CouponCodes;
            }
        }


        /// <summary>
        /// During workflow publishing, the object reports that it has the coupons.
        /// </summary>
        [RegisterProperty]
        public bool HasOrUsesCoupon
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.HasOrUsesCoupon;
                }

                return multiBuyDiscount.HasOrUsesCoupon;
            }
        }


        /// <summary>
        /// Returns true if the discount accepts given coupon.
        /// </summary>
        public bool AcceptsCoupon(string couponCode, bool ignoreUseLimit)
        {
            // Returns false for any code when the wrapped discount cannot use coupons.
            return (discountWithCoupons != null) && discountWithCoupons.AcceptsCoupon(couponCode, ignoreUseLimit);
        }


        /// <summary>
        /// Status of this discount.
        /// </summary>
        public DiscountStatusEnum DiscountStatus
        {
            get
            {
                if (multiBuyDiscount == null)
                {
                    return discount.DiscountStatus;
                }
                else
                {
                    return multiBuyDiscount.Status;
                }
            }
        }

        /// <summary>
        /// Returns the type of discount.
        /// </summary>
        public DiscountTypeEnum DiscountType
        {
            get
            {
                // A multi-buy discount is reported as MultibuyDiscount regardless of anything
                // else.
                if (multiBuyDiscount != null)
                {
                    return DiscountTypeEnum.MultibuyDiscount;
                }
                switch (discount.DiscountApplyTo)
                {
                    case DiscountApplicationEnum.Order:
                        return DiscountTypeEnum.OrderDiscount;

                    case DiscountApplicationEnum.Products:
                        return DiscountTypeEnum.CatalogDiscount;

                    case DiscountApplicationEnum.Shipping:
                        return DiscountTypeEnum.ShippingDiscount;

                    // Any DiscountApplyTo value not listed maps to the general Discount type.
                    default:
                        return DiscountTypeEnum.Discount;
                }
            }
        }

        /// <summary>
        /// Creates a coupon with the specified code, and numberOfUses,
        /// to work with the underlying Discount.
        /// </summary>
        /// <remarks>This method creates a coupon from a Discount, independently of its actual type
        /// (Discount or MultiBuyDiscount)</remarks>
        public BaseInfo CreateCoupon(string code, int numberOfUses)
        {
            // The coupon is created by the provider that matches the wrapped type, so it links to
            // the right discount.
            if (multiBuyDiscount != null)
            {
                return MultiBuyCouponCodeInfoProvider.CreateCoupon(multiBuyDiscount, code, numberOfUses);
            }

            return CouponCodeInfoProvider.CreateCoupon(this.discount, code, numberOfUses);
        }

        /// <summary>
        /// In Discount's logic there are discounts of two different types. Those of type DiscountInfo, and those od type 
        /// MultiBuyDiscountInfo. Discount abstracts away the different nature of those discounts and when the programmer
        /// needs see what is the actual type, one can request it to the Discount object. This operator just does that for 
        /// the multiBuyDIscount field.
        /// </summary>
        public static implicit operator MultiBuyDiscountInfo(Discount discount)
        {
            // Yields null when the wrapper holds a DiscountInfo; a null wrapper throws
            // NullReferenceException.
            return discount.multiBuyDiscount;
        }

        /// <summary>
        /// In Discount's logic there are discounts of two different types. Those of type DiscountInfo, and those od type 
        /// MultiBuyDiscountInfo. Discount abstracts away the different nature of those discounts and when the programmer
        /// needs see what is the actual type, one can request it to the Discount object. This operator just does that for 
        /// the discount field.
        /// </summary>
        public static implicit operator DiscountInfo(Discount discount)
        {
            // Yields null when the wrapper holds a MultiBuyDiscountInfo; a null wrapper throws
            // NullReferenceException.
            return discount.discount;
        }

        /// <summary>
        /// Allows to implicitly cast MultiBuyDiscountInfo objects to Discount ones.
        /// </summary>
        public static implicit operator Discount(MultiBuyDiscountInfo discount)
        {
            // Null maps to null so callers can convert optional values without the constructor's
            // ArgumentNullException.
            if (discount == null)
            {
                return null;
            }

            return new Discount(discount);
        }

        /// <summary>
        /// Allows to implicitly cast DiscountInfo objects to Discount ones.
        /// </summary>
        public static implicit operator Discount(DiscountInfo discount)
        {
            if (discount == null)
            {
                return null;
            }

            return new Discount(discount);
        }
    }
}
