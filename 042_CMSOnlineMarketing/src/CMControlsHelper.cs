/*
 * Turns a stored ID in a grid column into a readable name for three lookup kinds: contact status,
 * account status and contact role. The column's source name picks the kind, the parameter is read
 * as an integer ID (0 if it can't be converted), and the matching info object is loaded through
 * its provider. Its display name is HTML-encoded and then localized.
 */
using System;
using System.Web.UI;

using CMS.CMSHelper;
using CMS.ContactManagement;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.UIControls;

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// Class containing CM controls related methods.
    /// </summary>
    public class CMControlsHelper
    {
        /// <summary>
        /// Occurs when the control is binding an external data source.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="sourceName">Name of the field</param>
        /// <param name="parameter">Value of the field</param>
        public static object UniGridOnExternalDataBound(object sender, string sourceName, object parameter)
        {
            // Lowercasing makes the match ignore case, so "#ContactStatusName" hits the same
            // branch.
            switch (sourceName.ToLower())
            {
                case "#contactstatusname":
                    ContactStatusInfo csi = ContactStatusInfoProvider.GetContactStatusInfo(ValidationHelper.GetInteger(parameter, 0));
                    if (csi != null)
                    {
                        // Encoding happens before localization, so markup inside the stored
                        // display name is output as text.
                        return ResHelper.LocalizeString(HTMLHelper.HTMLEncode(csi.ContactStatusDisplayName));
                    }
                    // A missing record leaves the switch and ends in the null return below.
                    break;

                case "#accountstatusname":
                    AccountStatusInfo asi = AccountStatusInfoProvider.GetAccountStatusInfo(ValidationHelper.GetInteger(parameter, 0));
                    if (asi != null)
                    {
                        return ResHelper.LocalizeString(HTMLHelper.HTMLEncode(asi.AccountStatusDisplayName));
                    }
                    break;

                case "#contactrolename":
                    ContactRoleInfo cri = ContactRoleInfoProvider.GetContactRoleInfo(ValidationHelper.GetInteger(parameter, 0));
                    if (cri != null)
                    {
                        return ResHelper.LocalizeString(HTMLHelper.HTMLEncode(cri.ContactRoleDisplayName));
                    }
                    break;

            }
            // Reached for unmatched source names and for IDs with no record.
            return null;
        }
    }
}
