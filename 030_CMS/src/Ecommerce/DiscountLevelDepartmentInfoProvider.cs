using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Class providing DiscountLevelDepartmentInfo management.
    /// </summary>
    public class DiscountLevelDepartmentInfoProvider : AbstractInfoProvider<DiscountLevelDepartmentInfo, DiscountLevelDepartmentInfoProvider>
    {
        #region "Public methods - Basic"

        /// <summary>
        /// Returns query for all the DiscountLevelDepartmentInfo objects.
        /// </summary>
        public static InfoDataSet<DiscountLevelDepartmentInfo> GetDiscountLevelDepartments(string where, string orderBy, int topN, string columns)
        {
            // All static methods forward to the provider instance's virtual Internal methods, so a
            // replaced provider can change the behaviour.
            return ProviderObject.GetDiscountLevelDepartmentsInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns query for all the DiscountLevelDepartmentInfo objects.
        /// </summary>
        public static InfoDataSet<DiscountLevelDepartmentInfo> GetDiscountLevelDepartments(string where, string orderBy)
        {
            // -1 for topN means no row limit, and null columns means all columns.
            return ProviderObject.GetDiscountLevelDepartmentsInternal(where, orderBy, -1, null);
        }


        /// <summary>
        /// Returns the DiscountLevelDepartmentInfo structure for the specified discountLevelId and departmentId.
        /// </summary>
        public static DiscountLevelDepartmentInfo GetDiscountLevelDepartmentInfo(int discountLevelId, int departmentId)
        {
            return ProviderObject.GetDiscountLevelDepartmentInfoInternal(discountLevelId, departmentId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified DiscountLevelDepartmentInfo.
        /// </summary>
        public static void SetDiscountLevelDepartmentInfo(DiscountLevelDepartmentInfo infoObj)
        {
            ProviderObject.SetDiscountLevelDepartmentInfoInternal(infoObj);
        }


        /// <summary>
        /// Deletes specified DiscountLevelDepartmentInfo.
        /// </summary>
        /// <param name="infoObj">Binding to delete</param>
        public static void DeleteDiscountLevelDepartmentInfo(DiscountLevelDepartmentInfo infoObj)
        {
            ProviderObject.DeleteDiscountLevelDepartmentInfoInternal(infoObj);
        }


        /// <summary>
        /// Adds specified department to discount level.
        /// </summary>
        /// <param name="discountLevelId">Discount level ID</param>
        /// <param name="departmentId">Department ID</param>
        public static void AddDiscountLevelToDepartment(int discountLevelId, int departmentId)
        {
            // Create new Discount level - department relationship and set properties
            DiscountLevelDepartmentInfo li = NewInfo();
            // Nothing here checks for an existing binding with the same pair before saving.
            li.DiscountLevelID = discountLevelId;
            li.DepartmentID = departmentId;

            // Save data
            SetDiscountLevelDepartmentInfo(li);
        }


        /// <summary>
        /// Removes discount level from specified department.
        /// </summary>
        /// <param name="discountLevelId">Discount level ID</param>
        /// <param name="departmentId">Department ID</param>
        public static void RemoveDiscountLevelFromDepartment(int discountLevelId, int departmentId)
        {
            // Get Discount leve - Department relationship object
            DiscountLevelDepartmentInfo li = GetDiscountLevelDepartmentInfo(discountLevelId, departmentId);

            // Delete object
            DeleteDiscountLevelDepartmentInfo(li);
        }

        #endregion


        #region "Internal methods - Basic"

        /// <summary>
        /// Returns query for all the DiscountLevelDepartmentInfo objects.
        /// </summary>
        protected virtual InfoDataSet<DiscountLevelDepartmentInfo> GetDiscountLevelDepartmentsInternal(string where, string orderBy, int topN, string columns)
        {
            return GetData(null, where, orderBy, topN, columns, true);
        }


        /// <summary>
        /// Returns the DiscountLevelDepartmentInfo structure for the specified discountLevelId and departmentId.
        /// </summary>
        protected virtual DiscountLevelDepartmentInfo GetDiscountLevelDepartmentInfoInternal(int discountLevelId, int departmentId)
        {
            // The IDs are integers concatenated into the where condition. Returns the binding for
            // the pair, if one exists.
            return GetInfo("DiscountLevelID = " + discountLevelId + " AND DepartmentID = " + departmentId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified DiscountLevelDepartmentInfo.
        /// </summary>
        protected virtual void SetDiscountLevelDepartmentInfoInternal(DiscountLevelDepartmentInfo infoObj)
        {
            SetInfo(infoObj);
            // Discount levels cache their department tables, so the cache is cleared after every
            // binding change. Otherwise stale department lists would remain.
            DiscountLevelInfoProvider.Clear(true);
        }


        /// <summary>
        /// Deletes specified DiscountLevelDepartmentInfo.
        /// </summary>
        protected virtual void DeleteDiscountLevelDepartmentInfoInternal(DiscountLevelDepartmentInfo infoObj)
        {
            DeleteInfo(infoObj);
            // Clearing after the delete keeps cached discount levels from still reporting the
            // removed department.
            DiscountLevelInfoProvider.Clear(true);
        }

        #endregion
    }
}
