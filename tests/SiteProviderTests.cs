/*
 * Checks permissions, roles and site resolution against a fresh database in a site host. Each test
 * runs its checks through host.Eval and returns one joined string, so a single assertion compares
 * every case at once. The role theory either creates a dated membership in the role Editors or
 * creates a role Writers on another site or globally. It grants that role Modify and then reads
 * the reader user's rights on two sites. The last test covers exceptions on refused checks, UI
 * elements of a resource not running on the site, and an authorization handler that overrides the
 * result.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;

using CMS.DataEngine;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 015 security and identity data over a fresh database in the site: permissions of resources
    /// and UI elements held through roles, the global administrator, and the site of a request's
    /// domain or domain alias.
    /// </summary>
    public class SiteProviderTests
    {
        [Fact]
        public void PermissionsOfResourcesAndUIElementsComeFromTheRolesOfTheUser()
        {
            var host = SiteHost.Create();

            // For each user, the checks are Modify of cms.content on Default, the Content UI
            // element of CMS.Content, and Manage of CMS.Groups. The lower-case resource name in
            // the first check still matches.
            string result = host.Eval(() => string.Join("|", new[] { "editor", "reader", "administrator" }.Select(name =>
            {
                UserInfo user = UserInfoProvider.GetUserInfo(name);
                return name + " " + user.IsAuthorizedPerResource("cms.content", "modify", "Default", false)
                    + " " + UserSecurityHelper.IsAuthorizedPerUIElement("CMS.Content", "Content", true, "Default", user)
                    + " " + UserSecurityHelper.IsAuthorizedPerResource("CMS.Groups", "Manage", "Default", user, false);
            })));

            Assert.Equal("editor True True False|reader False False False|administrator True True True", result);
        }


        [Fact]
        public void SiteOfTheRequestIsFoundByItsDomainOrADomainAlias()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                SiteInfoProvider.SetSiteInfo(new SiteInfo { SiteName = "Shop", DomainName = "shop.example.com" });
                // The alias is added in mixed case, yet the request for the lower-case name on
                // port 81 still resolves to Shop.
                SiteInfoProvider.AddDomainAlias("Shop", "WWW.Shop.example.com", null);

                return string.Join("|", new[] { "http://127.0.0.1/", "http://LOCALHOST:8080/cms", "http://shop.example.com/", "http://www.shop.example.com:81/", "http://other.example.com/" }.Select(url =>
                {
                    // A fresh HttpContext per URL makes GetCurrentSite read that URL's host. The
                    // loopback and localhost URLs resolve to Default whatever their port, case or
                    // path. An unknown host gives null, shown as none.
                    HttpContext.Current = new HttpContext(new HttpRequest("", url, ""), new HttpResponse(TextWriter.Null));
                    try
                    {
                        SiteInfo site = SiteInfoProvider.GetCurrentSite();
                        return (site != null) ? site.SiteName : "none";
                    }
                    finally
                    {
                        // Clearing the context in finally keeps the last request's context out of
                        // later code in the same domain, even when the lookup throws.
                        HttpContext.Current = null;
                    }
                }));
            });

            Assert.Equal("Default|Default|Shop|Shop|none", result);
        }


        /// <summary>
        /// The user reader gets the permission Modify of CMS.Content through a role in one of the
        /// ways of the case; the result is the permission on the site Default, on the site Shop and
        /// the membership of the role Editors of Default.
        /// </summary>
        [Theory]
        [InlineData("ended membership", "False False False")]
        [InlineData("running membership", "True False True")]
        [InlineData("role of another site", "False True False")]
        [InlineData("global role", "True True False")]
        public void OnlyRunningMembershipsOfRolesOfTheSiteOrGlobalCount(string way, string expected)
        {
            var host = SiteHost.Create();

            // RoleCase runs in the site's domain, so it is a serializable class that carries the
            // case in a field.
            string result = host.Eval(new RoleCase { Way = way }.Run);

            Assert.Equal(expected, result);
        }


        [Serializable]
        public class RoleCase
        {
            public string Way;

            public string Run()
            {
                SiteInfoProvider.SetSiteInfo(new SiteInfo { SiteName = "Shop", DomainName = "shop.example.com" });
                // Modify of CMS.Content, looked up with no site, is the permission that the new
                // Writers role is granted.
                int modify = PermissionNameInfoProvider.GetPermissionNameInfo("Modify", "CMS.Content", null).PermissionId;

                switch (Way)
                {
                    case "ended membership":
                    case "running membership":
                        var membership = new DataClass("cms.userrole");
                        membership.SetValue("UserID", UserInfoProvider.GetUserInfo("reader").UserID);
                        membership.SetValue("RoleID", RoleInfoProvider.GetRoles("RoleName = 'Editors'", null).Tables[0].Rows[0]["RoleID"]);
                        // ValidTo one day back ends the membership, while one day ahead keeps it
                        // running. Only the running one counts on Default and in IsInRole.
                        membership.SetValue("ValidTo", DateTime.Now.AddDays((Way == "ended membership") ? -1 : 1));
                        membership.Insert();
                        break;

                    default:
                        // SiteID 0 makes the role global. Otherwise the role belongs to Shop, and
                        // the user is added to it on Shop.
                        var role = new RoleInfo { RoleName = "Writers", SiteID = (Way == "global role") ? 0 : SiteInfoProvider.GetSiteID("Shop") };
                        RoleInfoProvider.SetRoleInfo(role);
                        GlobalPermissionProvider.SetRolePermission(role.RoleID, modify);
                        UserInfoProvider.AddUserToRole("reader", "Writers", (Way == "global role") ? null : "Shop");
                        break;
                }

                // The user is read again after the role changes. The lower-case role and site
                // names passed to IsInRole still match Editors on Default.
                UserInfo reader = UserInfoProvider.GetUserInfo("reader");
                return reader.IsAuthorizedPerResource("CMS.Content", "Modify", "Default", false)
                    + " " + reader.IsAuthorizedPerResource("CMS.Content", "Modify", "Shop", false)
                    + " " + reader.IsInRole("editors", "default");
            }
        }


        [Fact]
        public void RefusedChecksThrowWhenAskedAndHandlersHaveTheLastWord()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                UserInfo reader = UserInfoProvider.GetUserInfo("reader");
                UserInfo administrator = UserInfoProvider.GetUserInfo("administrator");
                string thrown;
                try
                {
                    // With the last argument true, a refused check throws PermissionCheckException
                    // instead of returning false.
                    reader.IsAuthorizedPerResource("CMS.Content", "Read", "Default", true);
                    thrown = "no exception";
                }
                catch (PermissionCheckException)
                {
                    thrown = "refused";
                }

                // CMS.Groups does not run on the site: its UI elements are not shown there, even to the administrator
                bool groupsOnSite = UserSecurityHelper.IsAuthorizedPerUIElement("CMS.Groups", "Groups", true, "Default", administrator);
                // The array overload, given Members and Groups, answers True for the
                // administrator, unlike the single-element check on the site.
                bool groupsAnywhere = UserSecurityHelper.IsAuthorizedPerUIElement("CMS.Groups", new[] { "Members", "Groups" }, "Default", administrator);

                // The handler runs for every resource check while it is subscribed. It is removed
                // again so that later checks in the domain are not affected.
                SecurityEvents.AuthorizeResource.Execute += DenyGroups;
                bool handled = administrator.IsAuthorizedPerResource("CMS.Groups", "Manage", "Default", false);
                bool other = administrator.IsAuthorizedPerResource("CMS.Content", "Read", "Default", false);
                SecurityEvents.AuthorizeResource.Execute -= DenyGroups;

                return thrown + " " + groupsOnSite + " " + groupsAnywhere + " " + handled + " " + other;
            });

            Assert.Equal("refused False True False True", result);
        }


        private static void DenyGroups(object sender, AuthorizationEventArgs e)
        {
            // Only CMS.Groups is denied. Other resources keep the result the check reached, so the
            // administrator can still read CMS.Content.
            if (e.ResourceName == "CMS.Groups")
            {
                e.Authorized = false;
            }
        }
    }
}
