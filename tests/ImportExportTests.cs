using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;

using CMS.DocumentEngine;
using CMS.ImportExport;
using CMS.PortalEngine;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 027 site export to a zip package (J58), its import as a new site (J57) with the inline
    /// control files (J35), over a fresh database of the site.
    /// </summary>
    public class ImportExportTests
    {
        /// <summary>
        /// The site Default gets the role Editors with the user anna, the key CMSExportedKey, the
        /// folder /News and the inline control Clock (file ~/CMSInlineControls/Clock.ascx); the site
        /// is exported to App_Data/Export/site.zip. Returns the package path.
        /// </summary>
        private static string ExportDefaultSite()
        {
            var role = new RoleInfo();
            role.RoleName = "Editors";
            role.SiteID = 1;
            RoleInfoProvider.SetRoleInfo(role);
            var user = new UserInfo();
            user.UserName = "anna";
            UserInfoProvider.SetUserInfo(user);
            UserInfoProvider.AddUserToSite("anna", "Default");
            UserInfoProvider.AddUserToRole("anna", "Editors", "Default");
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSExportedKey", KeyValue = "exported", SiteID = 1, KeyCategoryID = 1 });
            DocumentHelper.InsertDocument(new TreeNode("CMS.Folder") { DocumentName = "News" }, 1, new TreeProvider(UserInfoProvider.GetUserInfo("administrator")));
            var control = new InlineControlInfo { ControlName = "Clock", ControlDisplayName = "Clock", ControlFileName = "~/CMSInlineControls/Clock.ascx" };
            InlineControlInfoProvider.SetInlineControlInfo(control);
            InlineControlInfoProvider.AddInlineControlToSite(control.ControlID, 1);
            string web = HttpRuntime.AppDomainAppPath;
            Directory.CreateDirectory(Path.Combine(web, "CMSInlineControls"));
            File.WriteAllText(Path.Combine(web, "CMSInlineControls", "Clock.ascx"), "<%@ Control Language=\"C#\" %>clock");

            var newsletter = new CMS.DataEngine.DataClass("newsletter.newsletter");
            newsletter.SetValue("NewsletterName", "News");
            newsletter.SetValue("NewsletterDisplayName", "News");
            newsletter.SetValue("NewsletterSiteID", 1);
            newsletter.SetValue("NewsletterGUID", Guid.NewGuid());
            newsletter.Insert();

            string package = Path.Combine(web, "App_Data", "Export", "site.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(package));
            ExportProvider.ExportSite("Default", package, web, false);
            return package;
        }


        [Fact]
        public void ExportSiteWritesThePackageWithTheSiteRowAndInlineControlFile()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                string package = null;
                try { package = ExportDefaultSite(); } catch (Exception ex) { File.WriteAllText("/tmp/w21/dbg.txt", ex.ToString()); return "DEBUG"; }
                using (ZipArchive zip = ZipFile.OpenRead(package))
                {
                    string siteInfo = new StreamReader(zip.GetEntry("Data/siteinfo.xml.export").Open()).ReadToEnd();
                    var xml = new System.Xml.XmlDocument();
                    xml.LoadXml(siteInfo);
                    var names = zip.Entries.Select(e => e.FullName).Where(n => n.Contains("InlineControls") || n.EndsWith("users.xml.export")).OrderBy(n => n);
                    return xml.DocumentElement.Name + " " + xml.DocumentElement.GetAttribute("version") + " " + xml.SelectSingleNode("//sites//SiteName").InnerText + " | " + string.Join(",", names);
                }
            });

            Assert.Equal("siteinfo 2.2 Default | Data/Files/cms_inlinecontrol/CMSInlineControls/Clock.ascx.export,Data/InlineControls/Clock.ascx.export,Data/users.xml.export", result);
        }

        /// <summary>
        /// Import settings of the package as the site Imported (imported.local) into the web site.
        /// </summary>
        private static SiteImportSettings ImportSettings(string package)
        {
            return new SiteImportSettings
            {
                SourceFilePath = package,
                WebsitePath = HttpRuntime.AppDomainAppPath,
                NewSiteName = "Imported",
                NewSiteDisplayName = "Imported site",
                NewSiteDomain = "imported.local",
                OverwriteAll = true
            };
        }


        [Fact]
        public void ImportRunsTheExportedSiteWithItsObjectsThenItsDocuments()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                string package = null;
                try { package = ExportDefaultSite(); } catch (Exception ex) { File.WriteAllText("/tmp/w21/dbg.txt", ex.ToString()); return "DEBUG"; }
                SiteImportSettings settings = ImportSettings(package);
                settings.ImportDocuments = false;
                new ImportManager(settings).RunAsync();
                File.WriteAllText("/tmp/w21/dbg.txt", settings.GlobalImportState);
                SiteInfo site = SiteInfoProvider.GetSiteInfo("Imported");
                string objects = settings.GlobalImportState.Substring(0, 1) + " " + site.DomainName + " " + site.Status
                    + " " + string.Join(",", RoleInfoProvider.GetRoles("SiteID = " + site.SiteID, "RoleName").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["RoleName"]))
                    + " " + CMS.DataEngine.ConnectionHelper.ExecuteQuery("cms.usersite.selectall", null, "SiteID = " + site.SiteID + " AND UserID = " + UserInfoProvider.GetUserInfo("anna").UserID).Tables[0].Rows.Count
                    + " " + SettingsKeyProvider.GetStringValue("Imported.CMSExportedKey")
                    + " " + File.Exists(Path.Combine(HttpRuntime.AppDomainAppPath, "CMSInlineControls", "Clock.ascx"))
                    + " " + CMS.DataEngine.ConnectionHelper.ExecuteQuery("newsletter.newsletter.selectall", null, "NewsletterSiteID = " + site.SiteID).Tables[0].Rows.Count;
                var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
                string before = (tree.SelectSingleNode("Imported", "/News", TreeProvider.ALL_CULTURES) != null) ? "news" : "none";
                new ImportManager(settings).SetDocumentsAsync();
                string after = (tree.SelectSingleNode("Imported", "/News", TreeProvider.ALL_CULTURES) != null) ? "news" : "none";
                return objects + " | " + before + " " + after;
            });

            File.WriteAllText("/tmp/w21/res.txt", result);
            Assert.Equal("X", result);
        }
    }
}
