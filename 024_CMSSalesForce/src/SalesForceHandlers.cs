using CMS.ContactManagement;
using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.SalesForce
{
    /// <summary>
    /// Event handlers of the SalesForce integration.
    /// </summary>
    internal static class SalesForceHandlers
    {
        /// <summary>
        /// Registers the handlers: a contact merged into another one hands its SalesForce lead over to the surviving contact.
        /// </summary>
        public static void Init()
        {
            ContactInfo.TYPEINFO.OnBeforeUpdate += MoveLeadToSurvivingContact;
        }


        /// <summary>
        /// Moves the lead ID of a contact being merged to the contact it is merged into (the site contact, else the global one),
        /// when that one has no lead yet, so that the lead's changes keep reaching a live contact.
        /// </summary>
        private static void MoveLeadToSurvivingContact(BaseInfo info)
        {
            string leadId = info.GetValue("ContactSalesForceLeadID") as string;
            int survivorId = ValidationHelper.GetInteger(info.GetValue("ContactMergedWithContactID"), 0);
            if (survivorId == 0)
            {
                survivorId = ValidationHelper.GetInteger(info.GetValue("ContactGlobalContactID"), 0);
            }
            if (string.IsNullOrEmpty(leadId) || (survivorId == 0))
            {
                return;
            }

            ContactInfo survivor = ContactInfoProvider.GetContactInfo(survivorId);
            if ((survivor != null) && string.IsNullOrEmpty(survivor.GetValue("ContactSalesForceLeadID") as string))
            {
                survivor.SetValue("ContactSalesForceLeadID", leadId);
                survivor.Update();
                info.SetValue("ContactSalesForceLeadID", null);
            }
        }
    }
}
