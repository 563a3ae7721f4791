using System.Collections.Generic;
using System.Linq;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.ContactManagement
{
    /// <summary>
    /// Rebuilds the members of contact groups: a contact is a member of a group when the group's
    /// dynamic condition, a macro over the named source Contact, resolves to true for it.
    /// </summary>
    public class ContactGroupRebuilder
    {
        /// <summary>
        /// Rebuilds the memberships of the contact in the groups (null: the groups of the contact's
        /// site that have a dynamic condition). A null contact is ignored.
        /// </summary>
        public void RebuildGroupsForContact(ContactInfo contact, IEnumerable<ContactGroupInfo> contactGroups)
        {
            if (contact == null)
            {
                return;
            }

            var groups = contactGroups ?? ContactGroupInfoProvider.GetContactGroups().WhereEquals("ContactGroupSiteID", (contact.ContactSiteID > 0) ? (object)contact.ContactSiteID : null);
            foreach (var group in groups.Where(g => !string.IsNullOrEmpty(g.ContactGroupDynamicCondition)).ToList())
            {
                RebuildPartOfContactGroup(group, new HashSet<int> { contact.ContactID });
            }
        }


        /// <summary>
        /// Evaluates the group's condition for the contacts of the IDs and adds or removes each as the
        /// group's member.
        /// </summary>
        public void RebuildPartOfContactGroup(ContactGroupInfo contactGroup, ISet<int> contactIds)
        {
            foreach (int contactId in contactIds)
            {
                var contact = ContactInfoProvider.GetContactInfo(contactId);
                if (contact == null)
                {
                    continue;
                }

                var resolver = MacroResolver.GetInstance();
                resolver.SetNamedSourceData("Contact", contact);
                bool isMember = ValidationHelper.GetBoolean(resolver.ResolveMacros(contactGroup.ContactGroupDynamicCondition), false);

                var members = ContactGroupMemberInfoProvider.GetMembers(contactGroup.ContactGroupID, contactId).ToList();
                if (isMember && (members.Count == 0))
                {
                    ContactGroupMemberInfoProvider.SetContactGroupMemberInfo(new ContactGroupMemberInfo
                    {
                        ContactGroupMemberContactGroupID = contactGroup.ContactGroupID,
                        ContactGroupMemberRelatedID = contactId
                    });
                }
                else if (!isMember)
                {
                    members.ForEach(ContactGroupMemberInfoProvider.DeleteContactGroupMemberInfo);
                }
            }
        }
    }
}
