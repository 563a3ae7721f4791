using CMS.DataEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Users of the departments, who manage their products (table COM_UserDepartment).
    /// </summary>
    public static class UserDepartmentInfoProvider
    {
        /// <summary>
        /// Binds the user to the department (once).
        /// </summary>
        public static void AddUserToDepartment(int departmentId, int userId)
        {
            SqlHelperClass.ExecuteQuery("INSERT INTO COM_UserDepartment (DepartmentID, UserID) SELECT @DepartmentID, @UserID WHERE NOT EXISTS (SELECT 1 FROM COM_UserDepartment WHERE DepartmentID = @DepartmentID AND UserID = @UserID)", Parameters(departmentId, userId), QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Removes the binding of the user to the department.
        /// </summary>
        public static void RemoveUserFromDepartment(int departmentId, int userId)
        {
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_UserDepartment WHERE DepartmentID = @DepartmentID AND UserID = @UserID", Parameters(departmentId, userId), QueryTypeEnum.SQLQuery);
        }


        private static object[,] Parameters(int first, int second)
        {
            return new object[,] { { "@DepartmentID", first, null }, { "@UserID", second, null } };
        }
    }
}
