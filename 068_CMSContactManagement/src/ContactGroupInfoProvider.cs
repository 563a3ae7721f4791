using CMS.DataEngine;

namespace CMS.ContactManagement
{
    /// <summary>
    /// Reads the contact groups.
    /// </summary>
    public class ContactGroupInfoProvider : AbstractInfoProvider<ContactGroupInfo, ContactGroupInfoProvider>
    {
        /// <summary>
        /// Query for the contact groups.
        /// </summary>
        public static ObjectQuery<ContactGroupInfo> GetContactGroups()
        {
            return ProviderObject.GetObjectQuery();
        }
    }
}
