using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.IECommerce;
using CMS.IDataConnectionLibrary;

namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Class providing DepartmentInfo management.
    /// </summary>
    public class SampleDepartmentInfoProvider : IDepartmentInfoProvider
    {
        #region "Methods"

        /// <summary>
        /// Returns department with specified ID.
        /// </summary>
        /// <param name="departmentId">Department id</param>
        public object GetDepartmentInfo(int departmentId)
        {
            // A lookup by ID returns only the first matching row, or null when there is none.
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT * FROM COM_Department WHERE DepartmentID = " + departmentId.ToString(), null, QueryTypeEnum.SQLQuery);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new DepartmentInfo(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Returns department with specified name.
        /// </summary>
        /// <param name="departmentName">Department name</param>
        public object GetDepartmentInfo(string departmentName)
        {
            // Single quotes are doubled, so a name such as O'Brien stays a single SQL string
            // literal. A null name throws a NullReferenceException before the query runs.
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT * FROM COM_Department WHERE DepartmentName = '" + departmentName.Replace("'", "''") + "'", null, QueryTypeEnum.SQLQuery);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new DepartmentInfo(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Updates or inserts department
        /// </summary>
        /// <param name="department">Department object</param>
        public void SetDepartmentInfo(object department)
        {
            // Saving goes to the built-in provider. Only the lookups and the delete by ID run
            // their own SQL here.
            DepartmentInfoProvider.SetDepartmentInfo((DepartmentInfo)department);
        }


        /// <summary>
        /// Deletes department.
        /// </summary>
        /// <param name="department">Department object</param>
        public void DeleteDepartmentInfo(object department)
        {
            DepartmentInfoProvider.DeleteDepartmentInfo((DepartmentInfo)department);
        }


        /// <summary>
        /// Deletes department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        public void DeleteDepartmentInfo(int departmentId)
        {
            // User-department links are deleted first, so no membership rows remain that point to
            // the removed department. The two statements do not run in one transaction.
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_UserDepartment WHERE DepartmentID = " + departmentId.ToString(), null, QueryTypeEnum.SQLQuery);
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_Department WHERE DepartmentID = " + departmentId.ToString(), null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Adds user to specific department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID</param>
        public void AddUserToDepartment(int departmentId, int userId)
        {
            DepartmentInfoProvider.AddUserToDepartment(departmentId, userId);
        }


        /// <summary>
        /// Removes user from specific department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID</param>
        public void RemoveUserFromDepartment(int departmentId, int userId)
        {
            DepartmentInfoProvider.RemoveUserFromDepartment(departmentId, userId);
        }


        /// <summary>
        /// Checks wheter user is member of specific department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID</param>
        public bool IsUserInDepartment(int departmentId, int userId)
        {
            // Membership checks and changes are handled by the built-in provider.
            return DepartmentInfoProvider.IsUserInDepartment(departmentId, userId);
        }


        /// <summary>
        /// Gets all user departments.
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>User departments as DataSet</returns>
        public DataSet GetUserDepartments(int userId)
        {
            return DepartmentInfoProvider.GetUserDepartments(userId);
        }


        /// <summary>
        /// Gets all departments.
        /// </summary>
        public DataSet GetDepartments()
        {
            return DepartmentInfoProvider.GetDepartments();
        }


        /// <summary>
        /// Gets the datasource of all department objects.
        /// </summary>
        public DataSet GetDepartments(String where, String orderBy)
        {
            return DepartmentInfoProvider.GetDepartments(where, orderBy);
        }


        /// <summary>
        /// Gets the datasource of all department objects. Return number of returned columns and select only required columns.
        /// </summary>
        public DataSet GetDepartments(String where, String orderBy, Int32 topN, String columns)
        {
            return DepartmentInfoProvider.GetDepartments(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Checks dependencies of the request.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        public bool CheckDependencies(int departmentId)
        {
            // The check is handled by the built-in provider. Its return value is passed on
            // unchanged.
            return DepartmentInfoProvider.CheckDependencies(departmentId);
        }
        #endregion
    }
}
