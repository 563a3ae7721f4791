using CMS.DataEngine;

namespace CMS.ContactManagement
{
    /// <summary>
    /// Reads the contacts.
    /// </summary>
    public class ContactInfoProvider : AbstractInfoProvider<ContactInfo, ContactInfoProvider>
    {
        /// <summary>
        /// The provider object.
        /// </summary>
        internal static ContactInfoProvider Instance
        {
            get
            {
                return ProviderObject;
            }
        }


        /// <summary>
        /// The contact with the ID, or null.
        /// </summary>
        public static ContactInfo GetContactInfo(int contactId)
        {
            return ProviderObject.GetInfoById(contactId);
        }


        /// <summary>
        /// Query for the contacts.
        /// </summary>
        public ObjectQuery<ContactInfo> Get()
        {
            return GetObjectQuery();
        }
    }
}
