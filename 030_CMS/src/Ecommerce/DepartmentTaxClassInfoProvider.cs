using CMS.DataEngine;


namespace CMS.Ecommerce
{
    /// <summary>
    /// Class providing DepartmentTaxClassInfo management.
    /// </summary>
    public class DepartmentTaxClassInfoProvider : AbstractInfoProvider<DepartmentTaxClassInfo, DepartmentTaxClassInfoProvider>
    {
        #region "Public methods"

        /// <summary>
        /// Returns a query for all the DepartmentTaxClassInfo objects.
        /// </summary>
        public static ObjectQuery<DepartmentTaxClassInfo> GetDepartmentTaxClasses()
        {
            // Each call returns a new query over all department bindings, so callers filter it
            // themselves.
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// Returns the DepartmentTaxClassInfo structure for the specified department tax class.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        public static DepartmentTaxClassInfo GetDepartmentTaxClassInfo(int departmentId, int taxClassId)
        {
            // The argument order here is department first, then tax class, the reverse of the Add
            // and Remove methods below.
            return ProviderObject.GetDepartmentTaxClassInfoInternal(departmentId, taxClassId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified department tax class.
        /// </summary>
        /// <param name="infoObj">Department tax class to set</param>
        public static void SetDepartmentTaxClassInfo(DepartmentTaxClassInfo infoObj)
        {
            ProviderObject.SetDepartmentTaxClassInfoInternal(infoObj);
        }


        /// <summary>
        /// Deletes specified department tax class.
        /// </summary>
        /// <param name="infoObj">Department tax class object</param>
        public static void DeleteDepartmentTaxClassInfo(DepartmentTaxClassInfo infoObj)
        {
            ProviderObject.DeleteDepartmentTaxClassInfoInternal(infoObj);
        }


        /// <summary>
        /// Adds tax class to the department. Effectively adds new mapping between department and tax class.
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        /// <param name="departmentId">Department ID</param>
        public static void AddTaxClassToDepartment(int taxClassId, int departmentId)
        {
            // The binding's identity is the department and tax class pair set below.
            DepartmentTaxClassInfo departmentTaxClass = NewInfo();

            // Set the properties
            departmentTaxClass.DepartmentID = departmentId;
            // Note the parameter order: tax class comes first in this method's signature, but both
            // fields are still set by name.
            departmentTaxClass.TaxClassID = taxClassId;

            // Save the changes
            SetDepartmentTaxClassInfo(departmentTaxClass);
        }


        /// <summary>
        /// Removes tax class from the department.
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        /// <param name="departmentId">Department ID</param>
        public static void RemoveTaxClassFromDepartment(int taxClassId, int departmentId)
        {
            // Remove from Db
            DepartmentTaxClassInfo infoObj = GetDepartmentTaxClassInfo(departmentId, taxClassId);
            // The lookup returns null when this pair is not bound, so null can reach the delete
            // call.
            DeleteDepartmentTaxClassInfo(infoObj);
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Returns the DepartmentTaxClassInfo structure for the specified department tax class.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        protected virtual DepartmentTaxClassInfo GetDepartmentTaxClassInfoInternal(int departmentId, int taxClassId)
        {
            // Both IDs are required to identify exactly one binding row.
            return GetSingleObject()
                    .WhereEquals("DepartmentID", departmentId)
                    .WhereEquals("TaxClassID", taxClassId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified department tax class.
        /// </summary>
        /// <param name="infoObj">Department tax class to set</param>
        protected virtual void SetDepartmentTaxClassInfoInternal(DepartmentTaxClassInfo infoObj)
        {
            // Inserts or updates depending on whether the object already exists.
            SetInfo(infoObj);
        }


        /// <summary>
        /// Deletes specified department tax class.
        /// </summary>
        /// <param name="infoObj">Department tax class object</param>
        protected virtual void DeleteDepartmentTaxClassInfoInternal(DepartmentTaxClassInfo infoObj)
        {
            // Deletes the binding row only; the department and tax class themselves are kept.
            DeleteInfo(infoObj);
        }

        #endregion
    }
}
