using CMS.DataEngine;

namespace CMS.ContactManagement
{
    /// <summary>
    /// Reads the contact roles.
    /// </summary>
    public class ContactRoleInfoProvider : AbstractInfoProvider<ContactRoleInfo, ContactRoleInfoProvider>
    {
        /// <summary>
        /// The object with the ID, or null.
        /// </summary>
        public static ContactRoleInfo GetContactRoleInfo(int id)
        {
            return ProviderObject.GetInfoById(id);
        }
    }
}
