using CMS.DataEngine;
using CMS.Helpers;
using CMS.EventLog;
using CMS.Globalization;
using CMS.SiteProvider;


namespace CMS.Ecommerce
{
    /// <summary>
    /// Class providing ShippingOptionTaxClassInfo management.
    /// </summary>
    public class ShippingOptionTaxClassInfoProvider : AbstractInfoProvider<ShippingOptionTaxClassInfo, ShippingOptionTaxClassInfoProvider>
    {
        #region "Public methods"

        /// <summary>
        /// Returns a query for all the ShippingOptionTaxClassInfo objects.
        /// </summary>
        public static ObjectQuery<ShippingOptionTaxClassInfo> GetShippingOptionTaxClasses()
        {
            // Each call builds a fresh, unfiltered query, so callers can add conditions without
            // changing what other callers receive.
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// Returns the ShippingOptionTaxClassInfo structure for the specified shippingOptionTaxClass.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        public static ShippingOptionTaxClassInfo GetShippingOptionTaxClassInfo(int shippingOptionId, int taxClassId)
        {
            // Returns null when no binding exists for this exact pair of shipping option and tax
            // class.
            return ProviderObject.GetShippingOptionTaxClassInfoInternal(shippingOptionId, taxClassId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified shippingOptionTaxClass.
        /// </summary>
        /// <param name="infoObj">ShippingOptionTaxClass to set</param>
        public static void SetShippingOptionTaxClassInfo(ShippingOptionTaxClassInfo infoObj)
        {
            ProviderObject.SetShippingOptionTaxClassInfoInternal(infoObj);
        }


        /// <summary>
        /// Deletes specified shippingOptionTaxClass.
        /// </summary>
        /// <param name="infoObj">ShippingOptionTaxClass object</param>
        public static void DeleteShippingOptionTaxClassInfo(ShippingOptionTaxClassInfo infoObj)
        {
            ProviderObject.DeleteShippingOptionTaxClassInfoInternal(infoObj);
        }


        /// <summary>
        /// Adds tax class to shipping option. Effectively adds new mapping between shipping option and tax class.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        public static void AddTaxClassToShippingOption(int shippingOptionId, int taxClassId)
        {
            // The binding has no ID column of its own, so the two IDs set below are the whole
            // identity of the row.
            ShippingOptionTaxClassInfo newShippingOptionTaxClass = NewInfo();

            // Set the properties
            newShippingOptionTaxClass.ShippingOptionID = shippingOptionId;
            // Both IDs must be set before saving, because the pair is what the save writes and
            // what lookups match on.
            newShippingOptionTaxClass.TaxClassID = taxClassId;

            // Save the changes
            SetShippingOptionTaxClassInfo(newShippingOptionTaxClass);
        }


        /// <summary>
        /// Removes tax class from shipping option.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        public static void RemoveTaxClassFromShippingOption(int shippingOptionId, int taxClassId)
        {
            // Remove from Db
            ShippingOptionTaxClassInfo infoObj = GetShippingOptionTaxClassInfo(shippingOptionId, taxClassId);
            // The lookup above returns null when the pair is not bound, so this call may receive
            // null.
            DeleteShippingOptionTaxClassInfo(infoObj);
        }


        /// <summary>
        /// Returns all the tax classes from the specified shipping option.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        public static ObjectQuery<ShippingOptionTaxClassInfo> GetShippingOptionTaxClasses(int shippingOptionId)
        {
            // Only rows for this shipping option are returned, and a shipping option with no tax
            // classes yields an empty query.
            return ProviderObject.GetShippingOptionTaxClassesInternal(shippingOptionId);
        }


        #endregion


        #region "Internal methods"

        /// <summary>
        /// Returns the ShippingOptionTaxClassInfo structure for the specified shippingOptionTaxClass.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        protected virtual ShippingOptionTaxClassInfo GetShippingOptionTaxClassInfoInternal(int shippingOptionId, int taxClassId)
        {
            // Both conditions are needed; filtering on one ID alone could match several bindings
            // and return an arbitrary one.
            return GetSingleObject()
                    .WhereEquals("ShippingOptionID", shippingOptionId)
                    .WhereEquals("TaxClassID", taxClassId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified shippingOptionTaxClass.
        /// </summary>
        /// <param name="infoObj">ShippingOptionTaxClass to set</param>
        protected virtual void SetShippingOptionTaxClassInfoInternal(ShippingOptionTaxClassInfo infoObj)
        {
            SetInfo(infoObj);
        }


        /// <summary>
        /// Deletes specified shippingOptionTaxClass.
        /// </summary>
        /// <param name="infoObj">ShippingOptionTaxClass object</param>
        protected virtual void DeleteShippingOptionTaxClassInfoInternal(ShippingOptionTaxClassInfo infoObj)
        {
            DeleteInfo(infoObj);
        }


        /// <summary>
        /// Returns all the tax classes from the specified shipping option.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        protected virtual ObjectQuery<ShippingOptionTaxClassInfo> GetShippingOptionTaxClassesInternal(int shippingOptionId)
        {
            // Starts from the public query so that an override of the static entry point and this
            // method agree on the base set.
            return GetShippingOptionTaxClasses().WhereEquals("ShippingOptionID", shippingOptionId);
        }


        #endregion
    }
}
