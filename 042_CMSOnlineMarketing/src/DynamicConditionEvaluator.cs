using System;
using System.Collections.Generic;
using System.Threading;
using System.Security.Principal;

using CMS.Activities;
using CMS.Base;
using CMS.ContactManagement;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.SiteProvider;

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// Evaluation of dynamic condition.
    /// </summary>
    [Obsolete("Use ContactGroupRebuilder class instead")]
    public class DynamicConditionEvaluator
    {
        #region "Variables"

        /// <summary>
        /// Contact cache for reading contact from database.
        /// </summary>
        private static CMSStaticObject<SafeDictionary<int, ContactInfo>> mContactCache = new CMSStaticObject<SafeDictionary<int, ContactInfo>>();

        /// <summary>
        /// Windows identity used for impersonation.
        /// </summary>
        private WindowsIdentity mWindowsIdentity;

        #endregion

        #region "Properties"

        /// <summary>
        /// Evaluated contact or null if evaluation should be performed for all contacts.
        /// </summary>
        public ContactInfo Contact
        {
            get;
            set;
        }


        /// <summary>
        /// Evaluated group or null if evaluation should be performed for all groups.
        /// </summary>
        public ContactGroupInfo ContactGroup
        {
            get;
            set;
        }


        /// <summary>
        /// Activity.
        /// </summary>
        public ActivityInfo Activity
        {
            get;
            set;
        }


        /// <summary>
        /// Returns or sets active contact cache.
        /// </summary>
        public static SafeDictionary<int, ContactInfo> ContactCache
        {
            // Getter and setter share one static holder, so a replacement is seen by all later
            // reads.
            get
            {
                return mContactCache;
            }
            set
            {
                mContactCache.Value = value;
            }
        }

        #endregion

        #region "Dynamic evaluation"

        /// <summary>
        /// Runs dynamic evaluation asynchronously.
        /// </summary>
        public void RunAsync(WindowsIdentity wi)
        {
            mWindowsIdentity = wi;
            var ts = new ThreadStart(Run);

            var thread = new CMSThread(ts, false, ThreadModeEnum.Original);
            thread.Start(false);
        }


        /// <summary>
        /// Evaluates dynamic condition for particular Contact and ContactGroup, if properties are set otherwise does nothing.
        /// </summary>
        public void Run()
        {
            // Runs only when both a contact and a group with a dynamic condition are set;
            // otherwise nothing happens.
            if (ContactGroup != null && Contact != null && !string.IsNullOrEmpty(ContactGroup.ContactGroupDynamicCondition))
            {
                // Security context
                WindowsImpersonationContext context = null;
                try
                {
                    if (mWindowsIdentity != null)
                    {
                        // Impersonation is only used when an identity was passed to RunAsync; a
                        // direct call runs under the current identity.
                        context = mWindowsIdentity.Impersonate();
                    }

                    EvaluateCondition(Contact, ContactGroup, Activity);
                }
                finally
                {
                    if (mWindowsIdentity != null)
                    {
                        context.Undo();
                    }
                }
            }
        }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Creates the activity from the given values and rebuilds contact groups of its contact.
        /// </summary>
        public static void ActivityForAllGroups(string[] values)
        {
            // The values are positional, 14 items in this order; index 2 sets both the active and
            // the original contact.
            ActivityForAllGroups(new ActivityInfo()
            {
                ActivityCreated = ValidationHelper.GetDateTime(values[0], DateTime.MinValue),
                ActivityType = values[1],
                ActivityActiveContactID = ValidationHelper.GetInteger(values[2], 0),
                ActivityOriginalContactID = ValidationHelper.GetInteger(values[2], 0),
                ActivitySiteID = ValidationHelper.GetInteger(values[3], 0),
                ActivityTitle = values[4],
                ActivityItemID = ValidationHelper.GetInteger(values[5], 0),
                ActivityURL = values[6],
                ActivityNodeID = ValidationHelper.GetInteger(values[7], 0),
                ActivityItemDetailID = ValidationHelper.GetInteger(values[8], 0),
                ActivityValue = values[9],
                ActivityIPAddress = (values[10] == "") ? null : values[10],
                ActivityCampaign = values[11],
                ActivityURLReferrer = values[12],
                ActivityCulture = values[13],
            });
        }


        /// <summary>
        /// Rebuilds contact groups of the contact who performed the activity.
        /// </summary>
        public static void ActivityForAllGroups(ActivityInfo ai)
        {
            // The contact is loaded once and cached by ID; InvalidateCache drops all cached
            // contacts.
            ContactInfo contact = ContactCache[ai.ActivityActiveContactID];
            if (contact == null)
            {
                contact = ContactInfoProvider.GetContactInfo(ai.ActivityActiveContactID);
                ContactCache[ai.ActivityActiveContactID] = contact;
            }

            new ContactGroupRebuilder().RebuildGroupsForContact(contact, null);
        }


        /// <summary>
        /// Invalidate active contact cache
        /// </summary>
        public static void InvalidateCache()
        {
            ContactCache = new SafeDictionary<int, ContactInfo>();
        }


        /// <summary>
        /// Evaluates dynamic condition for particular contact and contact group, if they are valid otherwise does nothing.
        /// </summary>
        public static void EvaluateCondition(ContactInfo contact, ContactGroupInfo contactGroup, ActivityInfo activity)
        {
            // Merged contacts and groups without a dynamic condition are skipped.
            if ((contact == null) || contact.IsMerged || (contactGroup == null) || string.IsNullOrEmpty(contactGroup.ContactGroupDynamicCondition))
            {
                return;
            }

            // Only this one contact is re-evaluated for the group, not the whole group.
            new ContactGroupRebuilder().RebuildPartOfContactGroup(contactGroup, new HashSet<int> { contact.ContactID });
        }

        #endregion
    }
}
