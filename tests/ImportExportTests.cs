/*
 * Runs the site export and import round trip inside a hosted web application. A helper seeds the
 * Default site with a role, a user, settings keys, a document, a newsletter and an inline control
 * file, then exports the site to a zip package. The tests read that package, import it as a new
 * site, import it into another folder, or damage it before importing. Each test does its work
 * through SiteHost.Eval and returns one joined string, so a single assertion checks every value in
 * order. The import tests show that objects are imported first and that documents need a separate
 * call.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;

using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.ImportExport;
using CMS.PortalEngine;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 027 site export to a zip package, its import as a new site with the inline
    /// control files, over a fresh database of the site.
    /// </summary>
    public class ImportExportTests
    {
        /// <summary>
        /// The site Default gets the role Translators with the user anna, the keys CMSExportedKey and
        /// CMSRecognizeByIP (obsolete, left out of the import of packages older than 9.0), the
        /// folder /News, the newsletter News and the inline control Clock (file
        /// ~/CMSInlineControls/Clock.ascx); the site is exported to App_Data/Export/site.zip. Returns
        /// the package path.
        /// </summary>
        private static string ExportDefaultSite()
        {
            // SiteID 1 is the site that the name-based calls below address as Default.
            var role = new RoleInfo();
            role.RoleName = "Translators";
            role.SiteID = 1;
            RoleInfoProvider.SetRoleInfo(role);
            var user = new UserInfo();
            user.UserName = "anna";
            UserInfoProvider.SetUserInfo(user);
            UserInfoProvider.AddUserToSite("anna", "Default");
            UserInfoProvider.AddUserToRole("anna", "Translators", "Default");
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSExportedKey", KeyValue = "exported", SiteID = 1, KeyCategoryID = 1 });
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSRecognizeByIP", KeyValue = "True", SiteID = 1, KeyCategoryID = 1 });
            DocumentHelper.InsertDocument(new TreeNode("CMS.Folder") { DocumentName = "News" }, 1, new TreeProvider(UserInfoProvider.GetUserInfo("administrator")));
            // The newsletter is written as a raw row of its class with its own GUID, not through a
            // typed info object.
            var newsletter = new DataClass("newsletter.newsletter");
            newsletter.SetValue("NewsletterName", "News");
            newsletter.SetValue("NewsletterDisplayName", "News");
            newsletter.SetValue("NewsletterSiteID", 1);
            newsletter.SetValue("NewsletterGUID", Guid.NewGuid());
            newsletter.Insert();
            // The control is saved before the site binding so that ControlID is set. Its file is
            // written to disk because the package holds the file beside the database row, as the
            // export test's entry list shows.
            var control = new InlineControlInfo { ControlName = "Clock", ControlDisplayName = "Clock", ControlFileName = "~/CMSInlineControls/Clock.ascx" };
            InlineControlInfoProvider.SetInlineControlInfo(control);
            InlineControlInfoProvider.AddInlineControlToSite(control.ControlID, 1);
            string web = HttpRuntime.AppDomainAppPath;
            Directory.CreateDirectory(Path.Combine(web, "CMSInlineControls"));
            File.WriteAllText(Path.Combine(web, "CMSInlineControls", "Clock.ascx"), "<%@ Control Language=\"C#\" %>clock");

            // Creates App_Data/Export before the package is written into it.
            string package = Path.Combine(web, "App_Data", "Export", "site.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(package));
            ExportProvider.ExportSite("Default", package, web, false);
            return package;
        }


        /// <summary>
        /// The entries of the zip whose names contain the text, sorted.
        /// </summary>
        private static string Entries(string zipPath, string text)
        {
            // Opening the zip read-only inside using releases the file handle, so later code can
            // open the same package again or update it.
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                // An ordinal sort keeps the joined list independent of culture, so the expected
                // strings in the assertions stay stable.
                return string.Join(",", zip.Entries.Select(e => e.FullName).Where(n => n.Contains(text)).OrderBy(n => n, StringComparer.Ordinal));
            }
        }


        /// <summary>
        /// Import settings of the package as the site Imported (imported.local) into the website folder.
        /// </summary>
        private static SiteImportSettings ImportSettings(string package, string websitePath)
        {
            // OverwriteAll lets the import write over objects that already exist. That happens
            // here because the import runs against the same database the package came from.
            return new SiteImportSettings
            {
                SourceFilePath = package,
                WebsitePath = websitePath,
                NewSiteName = "Imported",
                NewSiteDisplayName = "Imported site",
                NewSiteDomain = "imported.local",
                OverwriteAll = true
            };
        }


        [Fact]
        public void ExportSiteWritesThePackageWithTheSiteRowAndInlineControlFile()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                string package = ExportDefaultSite();
                // Again, over the package of the first export
                ExportProvider.ExportSite("Default", package, HttpRuntime.AppDomainAppPath, false);
                // The site row is read from the package's siteinfo entry and parsed as XML, so its
                // root element, version attribute and site name can be checked.
                string siteInfo;
                using (ZipArchive zip = ZipFile.OpenRead(package))
                {
                    siteInfo = new StreamReader(zip.GetEntry("Data/siteinfo.xml.export").Open()).ReadToEnd();
                }
                var xml = new System.Xml.XmlDocument();
                xml.LoadXml(siteInfo);

                // Chosen global objects: the inline control Clock alone
                string web = HttpRuntime.AppDomainAppPath;
                // ExportSelected with a single selected inline control limits the object export to
                // Clock. The export table entry names the data file it is written to, so
                // objects.zip should hold only that file and the control's source.
                var settings = new SiteExportSettings { TargetPath = Path.Combine(web, "App_Data", "Export"), TargetFileName = "objects.zip", WebsitePath = web, ExportSelected = true, SelectedInlineControls = new[] { "Clock" } };
                settings.AddToExportTable(@"Data\inlinecontrols.xml", ExportSchema.INLINECONTROLS_XML);
                ExportProvider.ExportObjects(settings);
                string objects = Path.Combine(web, "App_Data", "Export", "objects.zip");

                string unknown;
                // Exporting an unknown site name throws; its message becomes the result, so the
                // assertion checks the exact text.
                try
                {
                    ExportProvider.ExportSite("Nothing", Path.Combine(web, "App_Data", "Export", "nothing.zip"), web, false);
                    unknown = "exported";
                }
                catch (Exception ex)
                {
                    unknown = ex.Message;
                }
                // GetDataSet("inlinecontrols") lists the control rows in the database, and here
                // Clock is the only one.
                return xml.DocumentElement.Name + " " + xml.DocumentElement.GetAttribute("version") + " " + xml.SelectSingleNode("/siteinfo/sites/NewDataSet/Table/SiteName").InnerText
                    + " | " + Entries(package, "InlineControls") + " | " + Entries(objects, "")
                    + " | " + unknown + " | " + string.Join(",", ExportProvider.GetDataSet("inlinecontrols").Tables[0].Rows.Cast<DataRow>().Select(r => r["ControlName"]));
            });

            // The site package holds the control file twice, under Data/Files and under
            // Data/InlineControls. The object package holds only the InlineControls copy plus the
            // control table.
            Assert.Equal("siteinfo 2.2 Default | Data/Files/cms_inlinecontrol/CMSInlineControls/Clock.ascx.export,Data/InlineControls/Clock.ascx.export"
                + " | Data/InlineControls/Clock.ascx.export,Data/inlinecontrols.xml.export"
                + " | [ExportProvider.ExportSiteToFile]: Site with site name 'Nothing' doesn't exist! | Clock", result);
        }


        [Fact]
        public void ImportRunsTheExportedSiteWithItsObjectsThenItsDocuments()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                // Documents are left out of this first run, so the tree can be checked before and
                // after SetDocumentsAsync imports them.
                SiteImportSettings settings = ImportSettings(ExportDefaultSite(), HttpRuntime.AppDomainAppPath);
                settings.ImportDocuments = false;
                // The state is read straight after this call, so the test depends on the import
                // having finished when RunAsync returns.
                new ImportManager(settings).RunAsync();
                SiteInfo site = SiteInfoProvider.GetSiteInfo("Imported");
                // The first letter of GlobalImportState is the outcome: F is expected here after
                // success, and E in the last test after a failure.
                string objects = settings.GlobalImportState.Substring(0, 1) + " " + site.DomainName + " " + site.Status
                    + " " + string.Join(",", RoleInfoProvider.GetRoles("SiteID = " + site.SiteID, "RoleName").Tables[0].Rows.Cast<DataRow>().Select(r => r["RoleName"]))
                    + " " + ConnectionHelper.ExecuteQuery("cms.usersite.selectall", null, "SiteID = " + site.SiteID + " AND UserID = " + UserInfoProvider.GetUserInfo("anna").UserID).Tables[0].Rows.Count
                    + " " + SettingsKeyProvider.GetStringValue("Imported.CMSExportedKey") + "/" + SettingsKeyProvider.GetStringValue("Imported.CMSRecognizeByIP")
                    + " " + ConnectionHelper.ExecuteQuery("newsletter.newsletter.selectall", null, "NewsletterSiteID = " + site.SiteID).Tables[0].Rows.Count;
                var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
                // The /News folder is expected to be absent after the object import and present
                // only once SetDocumentsAsync has run with the same settings.
                string before = (tree.SelectSingleNode("Imported", "/News", TreeProvider.ALL_CULTURES) != null) ? "news" : "none";
                new ImportManager(settings).SetDocumentsAsync();
                string after = (tree.SelectSingleNode("Imported", "/News", TreeProvider.ALL_CULTURES) != null) ? "news" : "none";
                return objects + " | " + before + " " + after;
            });

            // The new site runs on imported.local and holds three roles, Translators among them.
            // anna is bound to it once, the exported key keeps its value, the obsolete key reads
            // empty, and no newsletter row belongs to the site.
            Assert.Equal("F imported.local Running CategoryEditors,Editors,Translators 1 exported/ 0 | none news", result);
        }


        [Fact]
        public void ImportCopiesTheInlineControlFileToTheNewWebsite()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                // Importing into another folder shows that the control's file is copied out of the
                // package, not merely found in the original web root.
                string target = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Target");
                SiteImportSettings settings = ImportSettings(ExportDefaultSite(), target);
                settings.ImportDocuments = false;
                new ImportManager(settings).RunAsync();
                return settings.GlobalImportState.Substring(0, 1) + " " + File.ReadAllText(Path.Combine(target, "CMSInlineControls", "Clock.ascx"));
            });

            Assert.Equal("F <%@ Control Language=\"C#\" %>clock", result);
        }
    

        [Fact]
        public void ImportListsPackagesMarksConflictsAndRefusesAPackageWithoutTheSite()
        {
            // The host serves an extra page that prints the import file listing. The first request
            // starts the application before Eval runs code inside it.
            var host = SiteHost.Create(new System.Collections.Generic.Dictionary<string, string> { { "files.aspx", FilesPage } });
            host.Request("GET", "/");
            string result = host.Eval(() =>
            {
                // This country row exists both in the database and in the package exported after
                // it, so the conflict list is expected to name it.
                var country = new DataClass("cms.country");
                country.SetValue("CountryName", "Exported");
                country.SetValue("CountryDisplayName", "Exported");
                country.SetValue("CountryGUID", Guid.NewGuid());
                country.SetValue("CountryLastModified", DateTime.Now);
                country.Insert();
                string package = ExportDefaultSite();
                string import = Path.Combine(HttpRuntime.AppDomainAppPath, "CMSSiteUtils", "Import");
                // tmp and Folder are created next to the copied package, and the listing is
                // expected to show Folder and site.zip but not tmp.
                Directory.CreateDirectory(Path.Combine(import, "tmp"));
                Directory.CreateDirectory(Path.Combine(import, "Folder"));
                File.Copy(package, Path.Combine(import, "site.zip"));

                SiteImportSettings settings = ImportSettings(package, HttpRuntime.AppDomainAppPath);
                DataSet countries = ImportProvider.GetCountriesDataSet(settings);
                string conflicted = string.Join(",", countries.Tables[0].Rows.Cast<DataRow>().Where(r => (bool)r["conflicted"]).Select(r => r["CountryName"]));

                // Deleting the siteinfo entry in Update mode rewrites the package without its site
                // data. The import that follows is then expected to end in state E and create no
                // site.
                using (ZipArchive zip = ZipFile.Open(package, ZipArchiveMode.Update))
                {
                    zip.GetEntry("Data/siteinfo.xml.export").Delete();
                }
                // Fresh settings are built so the second import does not reuse state left over
                // from the conflict check.
                settings = ImportSettings(package, HttpRuntime.AppDomainAppPath);
                new ImportManager(settings).RunAsync();
                return conflicted + " | " + settings.GlobalImportState.Substring(0, 1) + " " + (SiteInfoProvider.GetSiteInfo("Imported") == null);
            });

            Assert.Equal("Folder,site.zip | Exported | E True", host.Request("GET", "/files.aspx").Body + " | " + result);
        }


        /// <summary>
        /// Inline page code joins the names from GetImportFiles with commas, so the response body
        /// can be compared as one string.
        /// </summary>
        private const string FilesPage = "<%@ Page Language=\"C#\" %><%= string.Join(\",\", CMS.ImportExport.ImportProvider.GetImportFiles()) %>";
    }
}
