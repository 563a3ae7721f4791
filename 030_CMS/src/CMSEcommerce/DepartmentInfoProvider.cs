using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using CMS.Controls;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing DepartmentInfo management.
    /// </summary>
    public static class DepartmentInfoProvider
    {
        #region "Variables"

        /// <summary>
        /// Two caches of the same DepartmentInfo objects, keyed by ID and by name. Both stay null
        /// until the first load.
        /// </summary>
        private static ProviderIntDictionary departmentsById = null;
        private static ProviderStringDictionary departmentsByName = null;
        private static object tableLock = new object();

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Prepares the hashtables.
        /// </summary>
        private static void LoadDepartments()
        {
            // Check if the data already loaded
            if (SettingsHelper.LoadTables(departmentsById, departmentsByName))
            {
                // Lock the table
                lock (tableLock)
                {
                    // Double check if the data already loaded
                    if (SettingsHelper.LoadTables(departmentsById, departmentsByName))
                    {
                        // Otherwise create the objects
                        ProviderIntDictionary dIds = new ProviderIntDictionary("ecommerce.department", "DepartmentID");
                        // The outer check skips the lock on the common path. The repeat inside the
                        // lock keeps two threads from both building the tables.
                        ProviderStringDictionary dNames = new ProviderStringDictionary("ecommerce.department", "DepartmentName");

                        // Load the hashtables
                        if (SettingsHelper.LoadHashTables("ecommerce.department", LoadHashtableEnum.HashAll) != LoadHashtableEnum.None)
                        {
                            // Get the data
                            DataSet ds = GetDepartments();
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Fill the object
                                    DepartmentInfo dp = new DepartmentInfo(dr);
                                    dIds[dp.DepartmentID] = dp;
                                    // The same instance is stored under both keys. If two rows
                                    // share a name, the later row wins in the name table.
                                    dNames[dp.DepartmentName] = dp;
                                }
                            }
                        }

                        // Save the hashtables
                        departmentsById = dIds;
                        // Filled as locals and assigned only at the end, so readers never see a
                        // table still being filled. If hashtable loading returns None or no rows
                        // come back, the tables stay empty and lookups go to the database one at a
                        // time.
                        departmentsByName = dNames;
                    }
                }
            }
        }

        #endregion


        #region "Public methods - Basic"

        /// <summary>
        /// Returns DepartmentInfo with specified ID.
        /// </summary>
        /// <param name="departmentId">DepartmentInfo ID</param>
        public static DepartmentInfo GetDepartmentInfo(int departmentId)
        {
            // Check ID
            if (departmentId <= 0)
            {
                // Zero or negative IDs never reach the cache or the database.
                return null;
            }

            // Load departments
            LoadDepartments();

            // Get the data
            DepartmentInfo result = null;
            IInfoObject infoObj = null;
            // On a miss, the database result is stored under the ID even when it is null. The name
            // table is not filled here.
            if (departmentsById.Contains(departmentId, out infoObj))
            {
                result = (DepartmentInfo)infoObj;
            }
            else
            {
                // Get the data
                result = GetDepartmentInfoFromDB(departmentId);
                // Add to the hashtable
                departmentsById[departmentId] = result;
            }
            return result;
        }


        /// <summary>
        /// Returns DepartmentInfo with specified name.
        /// </summary>
        /// <param name="departmentName">Department name</param>
        public static DepartmentInfo GetDepartmentInfo(string departmentName)
        {
            // Check name
            if (departmentName == null)
            {
                // Only null is rejected; any other string is looked up and cached.
                return null;
            }

            // Load departments
            LoadDepartments();

            // Get the data
            DepartmentInfo result = null;
            IInfoObject infoObj = null;
            // On a miss, the database result is cached only under the name, even when null. The ID
            // table is not filled here.
            if (departmentsByName.Contains(departmentName, out infoObj))
            {
                result = (DepartmentInfo)infoObj;
            }
            else
            {
                // Get the data
                result = GetDepartmentInfoFromDB(departmentName);
                // Add to the hashtable
                departmentsByName[departmentName] = result;
            }
            return result;
        }


        /// <summary>
        /// Returns DepartmentInfo with specified ID from DB.
        /// </summary>
        /// <param name="departmentId">DepartmentInfo ID</param>
        private static DepartmentInfo GetDepartmentInfoFromDB(int departmentId)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DepartmentInfo result = null;

            // Each parameter row holds a name and a value; the third slot is left null.
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = departmentId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.department.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new DepartmentInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Returns DepartmentInfo with specified name from DB.
        /// </summary>
        /// <param name="departmentName">Department name</param>
        private static DepartmentInfo GetDepartmentInfoFromDB(string departmentName)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DepartmentInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@DepartmentName";
            parameters[0, 1] = departmentName;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.department.SelectByDepartmentName", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new DepartmentInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified DepartmentInfo.
        /// </summary>
        /// <param name="department">DepartmentInfo to set</param>
        public static void SetDepartmentInfo(DepartmentInfo department)
        {
            // Check if info is filled
            if (department != null)
            {
                // Load departments
                LoadDepartments();

                // Update the data
                if (department.DepartmentID > 0)
                {
                    department.Update();
                }
                // Insert the new data
                else
                {
                    department.Insert();
                }

                // Update hashtables
                departmentsByName.Update(department.DepartmentName, department);
                // Runs after Update or Insert, so a new department is cached under the ID assigned
                // by Insert.
                departmentsById.Update(department.DepartmentID, department);
            }
            else
            {
                throw new Exception("[DepartmentInfoProvider.SetDepartmentInfo]: No DepartmentInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified department.
        /// </summary>
        /// <param name="departmentObj">DepartmentInfo to delete</param>
        public static void DeleteDepartmentInfo(DepartmentInfo departmentObj)
        {
            // Delete the data
            if (departmentObj != null)
            {
                // Load departments
                LoadDepartments();

                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@Id";
                parameters[0, 1] = departmentObj.DepartmentID;

                // Remove user-department dependencies
                GeneralConnection cn = ConnectionHelper.GetConnection();
                // Runs before Delete so no user-department link still refers to the department
                // when its row is removed.
                cn.ExecuteQuery("ecommerce.department.RemoveDependencies", parameters);

                // Delete the data
                departmentObj.Delete();

                // Remove from hashtables
                departmentsById.Delete(departmentObj.DepartmentID);
                // Cache entries are dropped only after the database delete.
                departmentsByName.Delete(departmentObj.DepartmentName);
            }
        }


        /// <summary>
        /// Deletes DepartmentInfo with specified ID.
        /// </summary>
        /// <param name="departmentId">DepartmentInfo ID</param>
        public static void DeleteDepartmentInfo(int departmentId)
        {
            // An unknown or non-positive ID gives null, and nothing is deleted.
            DepartmentInfo departmentObj = GetDepartmentInfo(departmentId);
            DeleteDepartmentInfo(departmentObj);
        }


        #endregion


        #region "Public methods - Extended"

        /// <summary>
        /// Adds user to department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID</param>
        public static void AddUserToDepartment(int departmentId, int userId)
        {
            UserDepartmentInfoProvider.AddUserToDepartment(departmentId, userId);
        }


        /// <summary>
        /// Removes user from department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID</param>
        public static void RemoveUserFromDepartment(int departmentId, int userId)
        {
            UserDepartmentInfoProvider.RemoveUserFromDepartment(departmentId, userId);
        }


        /// <summary>
        /// Is user in specified department?
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID</param>
        public static bool IsUserInDepartment(int departmentId, int userId)
        {
            DepartmentInfo dp = GetDepartmentInfo(departmentId);
            UserInfo ui = UserInfoProvider.GetUserInfo(userId);

            // Both the department and the user must exist; otherwise the result is false and no
            // query runs.
            if ((dp != null) && (ui != null))
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[2, 3];
                parameters[0, 0] = "@UserID";
                parameters[0, 1] = ui.UserID;
                parameters[1, 0] = "@DepartmentID";
                parameters[1, 1] = dp.DepartmentID;

                DataSet ds = cn.ExecuteQuery("ecommerce.department.selectuserdepartment", parameters);
                // Any returned row means membership.
                return ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0));
            }
            return false;
        }


        /// <summary>
        /// Gets user's departments.
        /// </summary>
        /// <param name="userId">User ID</param>
        public static DataSet GetUserDepartments(int userId)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = userId;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            // No extra where condition; rows are sorted by display name.
            return cn.ExecuteQuery("ecommerce.department.selectuserdepartments", parameters, null, "DepartmentDisplayName");
        }


        /// <summary>
        /// Returns a DataSet with all records.
        /// </summary>
        public static DataSet GetDepartments()
        {
            // All departments sorted by display name. LoadDepartments also uses this to fill the
            // caches.
            return DepartmentInfoProvider.GetDepartments(null, "DepartmentDisplayName");
        }


        /// <summary>
        /// Returns a DataSet with selected records.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY statement</param>
        public static DataSet GetDepartments(string where, string orderBy)
        {
            return GetDepartments(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns a DataSet with selected records.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY statement</param>
        /// <param name="topN">Total items count</param>
        /// <param name="columns">Selected columns</param>
        public static DataSet GetDepartments(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.department.selectall", (object[,])null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Checks dependencies of current department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <returns>Returns true if department has some bindings.</returns>
        public static bool CheckDependencies(int departmentId)
        {
            bool result = false;
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = departmentId;

            DataSet ds = cn.ExecuteQuery("ecommerce.department.CheckDependencies", parameters);

            // Any returned row counts as a dependency.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Dependencies found
                result = true;
            }

            return result;
        }

        #endregion


        #region "Hash related stuff"

        /// <summary>
        /// Removes data from hashtables.
        /// </summary>
        /// <param name="dataText">Hashtable key</param>
        public static void RemoveFromHash(string dataText)
        {
            if (departmentsById != null)
            {
                // The same key text is tried as an ID and as a name. Non-numeric text becomes 0
                // for the ID table. Null checks cover tables not loaded yet.
                departmentsById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (departmentsByName != null)
            {
                departmentsByName.Remove(dataText);
            }
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            // Clearing takes the same lock as loading.
            SettingsHelper.ClearTables(tableLock, logTasks, departmentsById, departmentsByName);
        }

        #endregion


        /// <summary>
        /// Departments of the discount level.
        /// </summary>
        /// <param name="discountLevelId">Discount level ID</param>
        public static DataSet GetDiscountLevelDepartments(int discountLevelId)
        {
            return DiscountLevelInfoProvider.GetDepartments(discountLevelId);
        }
    }
}
