using CMS.DataEngine;

namespace CMS.ContactManagement
{
    /// <summary>
    /// Reads the contact statuses.
    /// </summary>
    public class ContactStatusInfoProvider : AbstractInfoProvider<ContactStatusInfo, ContactStatusInfoProvider>
    {
        /// <summary>
        /// The object with the ID, or null.
        /// </summary>
        public static ContactStatusInfo GetContactStatusInfo(int id)
        {
            return ProviderObject.GetInfoById(id);
        }
    }
}
