/*
 * Grants, checks and revokes a global permission for a role through GlobalPermissionProvider.
 * Granting twice must leave the role authorised, and another role must stay unauthorised. Under a
 * request with a domain and port, removing the permission throws a LicenseException naming that
 * domain and 'MultipleDomains', and the permission stays in place.
 */
using System;
using System.IO;
using System.Web;

using CMS.LicenseProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Global role permissions granted, checked and revoked through 015's GlobalPermissionProvider
    /// over a fresh database in the site; revoking under a request domain meets the licence check.
    /// </summary>
    public class GlobalPermissionTests
    {
        [Fact]
        public void RolePermissionIsGrantedCheckedAndRevoked()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                bool before = GlobalPermissionProvider.IsRoleAuthorized(3, 7);
                GlobalPermissionProvider.SetRolePermission(3, 7);
                // Granting the same pair a second time must not break the check or the later
                // removal.
                GlobalPermissionProvider.SetRolePermission(3, 7);
                bool granted = GlobalPermissionProvider.IsRoleAuthorized(3, 7);
                bool otherRole = GlobalPermissionProvider.IsRoleAuthorized(4, 7);
                GlobalPermissionProvider.RemoveRolePermission(3, 7);
                return before + " " + granted + " " + otherRole + " " + GlobalPermissionProvider.IsRoleAuthorized(3, 7);
            });

            // Not authorised before, authorised after the grant, not authorised for role 4, and
            // not authorised after removal.
            Assert.Equal("False True False False", result);
        }


        [Fact]
        public void RevokingUnderARequestDomainIsRefusedByTheLicenceCheck()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                GlobalPermissionProvider.SetRolePermission(3, 7);
                // The host and port of this URL are what the licence message is expected to quote.
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://www.shop.example.com:8080/cms", ""), new HttpResponse(TextWriter.Null));
                string outcome;
                try
                {
                    GlobalPermissionProvider.RemoveRolePermission(3, 7);
                    outcome = "removed";
                }
                catch (LicenseException ex)
                {
                    // Both parts are true only if the message names the domain with its port and
                    // the 'MultipleDomains' feature.
                    outcome = ex.Message.Contains("'www.shop.example.com:8080'") + " " + ex.Message.Contains("'MultipleDomains'");
                }
                finally
                {
                    // Clearing the context in finally keeps the fake request from outliving this
                    // call.
                    HttpContext.Current = null;
                }
                // The final True shows that the refused removal left the permission in place.
                return outcome + " " + GlobalPermissionProvider.IsRoleAuthorized(3, 7);
            });

            Assert.Equal("True True True", result);
        }
    }
}
