/*
 * Forwards the IDepartmentInfoProvider calls to the static DepartmentInfoProvider. Besides
 * loading, saving and deleting departments, it passes through the links between users and
 * departments. AddUserToDepartment, RemoveUserFromDepartment and IsUserInDepartment take the
 * department id first and the user id second, the same order as the calls they forward to.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomDepartmentInfoProvider : IDepartmentInfoProvider
    {
        public object GetDepartmentInfo(int departmentId)
        {
            return DepartmentInfoProvider.GetDepartmentInfo(departmentId);
        }

        public object GetDepartmentInfo(string departmentName)
        {
            return DepartmentInfoProvider.GetDepartmentInfo(departmentName);
        }

        /// <summary>
        /// Casts to CMS.Ecommerce.DepartmentInfo, so any other object type throws
        /// InvalidCastException before DepartmentInfoProvider is reached.
        /// </summary>
        public void SetDepartmentInfo(object department)
        {
            DepartmentInfoProvider.SetDepartmentInfo((CMS.Ecommerce.DepartmentInfo)department);
        }

        public void DeleteDepartmentInfo(int departmentId)
        {
            DepartmentInfoProvider.DeleteDepartmentInfo(departmentId);
        }

        public void AddUserToDepartment(int departmentId, int userId)
        {
            DepartmentInfoProvider.AddUserToDepartment(departmentId, userId);
        }

        public void RemoveUserFromDepartment(int departmentId, int userId)
        {
            DepartmentInfoProvider.RemoveUserFromDepartment(departmentId, userId);
        }

        public bool IsUserInDepartment(int departmentId, int userId)
        {
            return DepartmentInfoProvider.IsUserInDepartment(departmentId, userId);
        }

        /// <summary>
        /// Takes only a user id and returns that user's departments as the DataSet that
        /// DepartmentInfoProvider produces.
        /// </summary>
        public DataSet GetUserDepartments(int userId)
        {
            return DepartmentInfoProvider.GetUserDepartments(userId);
        }

        public DataSet GetDepartments()
        {
            return DepartmentInfoProvider.GetDepartments();
        }

        public DataSet GetDepartments(string where, string orderBy)
        {
            return DepartmentInfoProvider.GetDepartments(where, orderBy);
        }

        /// <summary>
        /// Returns the flag from DepartmentInfoProvider.CheckDependencies unchanged; no check is
        /// done here.
        /// </summary>
        public bool CheckDependencies(int departmentId)
        {
            return DepartmentInfoProvider.CheckDependencies(departmentId);
        }

    }
}
