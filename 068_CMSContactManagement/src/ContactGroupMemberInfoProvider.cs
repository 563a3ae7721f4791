using CMS.DataEngine;

namespace CMS.ContactManagement
{
    /// <summary>
    /// Reads and writes the members of the contact groups.
    /// </summary>
    public class ContactGroupMemberInfoProvider : AbstractInfoProvider<ContactGroupMemberInfo, ContactGroupMemberInfoProvider>
    {
        /// <summary>
        /// Query for the memberships of the contact in the group.
        /// </summary>
        public static ObjectQuery<ContactGroupMemberInfo> GetMembers(int contactGroupId, int contactId)
        {
            return ProviderObject.GetObjectQuery().WhereEquals("ContactGroupMemberContactGroupID", contactGroupId).WhereEquals("ContactGroupMemberRelatedID", contactId);
        }


        /// <summary>
        /// Saves the membership.
        /// </summary>
        public static void SetContactGroupMemberInfo(ContactGroupMemberInfo member)
        {
            ProviderObject.SetInfo(member);
        }


        /// <summary>
        /// Deletes the membership.
        /// </summary>
        public static void DeleteContactGroupMemberInfo(ContactGroupMemberInfo member)
        {
            ProviderObject.DeleteInfo(member);
        }
    }
}
