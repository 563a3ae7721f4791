using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// Department provider: the members that its implementers (CustomDepartmentInfoProvider and SampleDepartmentInfoProvider) all have.
    /// </summary>
    public interface IDepartmentInfoProvider
    {
        /// <summary>
        /// Returns department with specified ID.
        /// </summary>
        object GetDepartmentInfo(int departmentId);

        /// <summary>
        /// Returns department with specified name.
        /// </summary>
        object GetDepartmentInfo(string departmentName);

        /// <summary>
        /// Updates or inserts department
        /// </summary>
        void SetDepartmentInfo(object department);

        /// <summary>
        /// Deletes department.
        /// </summary>
        void DeleteDepartmentInfo(int departmentId);

        /// <summary>
        /// Adds user to specific department.
        /// </summary>
        void AddUserToDepartment(int departmentId, int userId);

        /// <summary>
        /// Removes user from specific department.
        /// </summary>
        void RemoveUserFromDepartment(int departmentId, int userId);

        /// <summary>
        /// Checks wheter user is member of specific department.
        /// </summary>
        bool IsUserInDepartment(int departmentId, int userId);

        /// <summary>
        /// Gets all user departments.
        /// </summary>
        DataSet GetUserDepartments(int userId);

        /// <summary>
        /// Gets all departments.
        /// </summary>
        DataSet GetDepartments();

        /// <summary>
        /// Gets the datasource of all department objects.
        /// </summary>
        DataSet GetDepartments(string where, string orderBy);

        /// <summary>
        /// Checks dependencies of the request.
        /// </summary>
        bool CheckDependencies(int departmentId);
    }
}
