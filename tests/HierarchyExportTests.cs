/*
 * Exports a resource with its UI elements, and a document, through CMSHierarchyHelper as XML,
 * JSON, RSS and Atom. It then parses the output or loads it into new objects and compares the
 * values. CreateResource builds the exported data, and Values turns an object into sorted text for
 * comparison. Each test runs in a freshly started site and returns one string, checked with a
 * single assertion.
 */
using System;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Web.Script.Serialization;
using System.Xml;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.PortalEngine;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 001 CMSHierarchyHelper: objects and documents exported as XML, JSON, RSS and Atom and loaded back; CSSWrapper over stylesheets.
    /// </summary>
    public class HierarchyExportTests
    {
        /// <summary>
        /// The resource is saved first because its ObjectID becomes the ElementResourceID of the
        /// two UI elements. They are inserted as Tab then Menu, the order in which the expected
        /// export lists them.
        /// </summary>
        private static ResourceInfo CreateResource()
        {
            var resource = new ResourceInfo();
            resource.SetValue("ResourceName", "CMS.Exported");
            ResourceInfoProvider.SetResourceInfo(resource);
            foreach (var name in new[] { "Tab", "Menu" })
            {
                var dc = new DataClass("cms.uielement");
                dc.SetValue("ElementName", name);
                dc.SetValue("ElementResourceID", resource.Generalized.ObjectID);
                dc.Insert();
            }
            return resource;
        }


        /// <summary>
        /// The values of the container, sorted, as text.
        /// </summary>
        private static string Values(GeneralizedInfo info)
        {
            // Columns are sorted by name and values are converted with the invariant culture. Two
            // objects with the same data therefore give the same text, for example
            // "ResourceName=CMS.Exported".
            return string.Join(";", info.ColumnNames.OrderBy(c => c).Select(c => c + "=" + Convert.ToString(info.GetValue(c), System.Globalization.CultureInfo.InvariantCulture)));
        }


        [Fact]
        public void ResourceExportsWithItsElementsAndTranslationsInEachFormat()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                ResourceInfo resource = CreateResource();
                string xml = CMSHierarchyHelper.ExportObject(new ExportObjectSettings(), resource);
                string json = CMSHierarchyHelper.ExportObject(new ExportObjectSettings { Format = ExportFormatEnum.JSON }, resource);
                // The JSON is parsed to read its top-level keys: the two columns plus children and
                // translations.
                var parsed = (System.Collections.IDictionary)new JavaScriptSerializer().DeserializeObject(json);
                string feeds = string.Join(" ", new[] { ExportFormatEnum.RSS, ExportFormatEnum.ATOM }.Select(format =>
                {
                    // The feed formats are given a root name and an item URI.
                    string feed = CMSHierarchyHelper.ExportObject(new ExportObjectSettings { Format = format, RootName = "export", ExportItemURI = new Uri("http://localhost/resource") }, resource);
                    var item = SyndicationItem.Load(XmlReader.Create(new System.IO.StringReader(feed)));
                    // Each feed item gives title/id/count. The title is the resource name, an Id
                    // equal to the ObjectID prints as R, and the content holds 2 cms_uielement
                    // elements.
                    return item.Title.Text + "/" + ((item.Id == resource.Generalized.ObjectID.ToString()) ? "R" : item.Id) + "/" + System.Text.RegularExpressions.Regex.Matches(((XmlSyndicationContent)item.Content).GetReaderAtContent().ReadOuterXml(), "<cms_uielement>").Count;
                }));
                // Numbers between tags are replaced by # so that generated IDs do not change the
                // expected XML.
                return System.Text.RegularExpressions.Regex.Replace(xml, ">[0-9]+<", ">#<") + " | " + string.Join(",", parsed.Keys.Cast<string>()) + " | " + feeds;
            });

            Assert.Equal("<cms_resource><ResourceID>#</ResourceID><ResourceName>CMS.Exported</ResourceName></cms_resource><children><cms_uielement><ElementID>#</ElementID><ElementName>Tab</ElementName><ElementResourceID>#</ElementResourceID></cms_uielement><cms_uielement><ElementID>#</ElementID><ElementName>Menu</ElementName><ElementResourceID>#</ElementResourceID></cms_uielement></children>"
                + "<translations><ObjectTranslation><ObjectType>cms.resource</ObjectType><ID>#</ID><CodeName>CMS.Exported</CodeName></ObjectTranslation></translations>"
                + " | ResourceID,ResourceName,children,translations | CMS.Exported/R/2 CMS.Exported/R/2", result);
        }


        [Fact]
        public void ExportedObjectsAndDocumentsLoadBackEqual()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                ResourceInfo resource = CreateResource();
                // CreateHierarchy false gives a flat export, which is used here for the JSON load
                // of the resource.
                var flat = new ExportObjectSettings { CreateHierarchy = false };
                var resourceXml = new ResourceInfo();
                // The XML load of the resource passes OperationTypeEnum.Synchronization, while the
                // document loads use the overload without it.
                CMSHierarchyHelper.LoadObjectFromXML(OperationTypeEnum.Synchronization, resourceXml, CMSHierarchyHelper.ExportObject(new ExportObjectSettings(), resource));
                var resourceJson = new ResourceInfo();
                flat.Format = ExportFormatEnum.JSON;
                CMSHierarchyHelper.LoadObjectFromJSON(resourceJson, CMSHierarchyHelper.ExportObject(flat, resource));

                var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
                var file = new TreeNode("cms.file") { DocumentName = "Report", DocumentPublishFrom = new DateTime(2024, 5, 1, 10, 30, 0) };
                file.SetValue("FileName", "report.pdf");
                DocumentHelper.InsertDocument(file, 1, tree);
                // The document is reloaded from the tree so the compared values are those stored
                // by InsertDocument.
                file = tree.SelectSingleDocument(file.DocumentID);
                // Translations are left out of the document exports, and the same settings object
                // is switched to JSON below.
                var settings = new ExportObjectSettings { IncludeTranslations = false };
                var nodeXml = new TreeNode();
                CMSHierarchyHelper.LoadObjectFromXML(nodeXml, CMSHierarchyHelper.ExportObject(settings, file));
                var nodeJson = new TreeNode();
                settings.Format = ExportFormatEnum.JSON;
                CMSHierarchyHelper.LoadObjectFromJSON(nodeJson, CMSHierarchyHelper.ExportObject(settings, file));
                // The root document with its child is valid JSON
                var rootJson = (System.Collections.IDictionary)new JavaScriptSerializer().DeserializeObject(CMSHierarchyHelper.ExportObject(settings, tree.SelectSingleNode(file.NodeParentID, "en-US")));

                // The ResourceID entry is cut out of the value strings so that only the name and
                // the child count are compared. This gives "ResourceName=CMS.Exported 2".
                string original = Values(resource).Replace("ResourceID=" + resource.Generalized.ObjectID + ";", "") + " " + resource.Generalized.Children["cms.uielement"].Count;
                string originalNode = Values(file);
                return (Values(resourceXml).Replace("ResourceID=" + resource.Generalized.ObjectID + ";", "") + " " + resourceXml.Generalized.Children["cms.uielement"].Count == original) + " "
                    + (Values(resourceJson).Replace("ResourceID=" + resource.Generalized.ObjectID + ";", "") + " " + resourceJson.Generalized.Children["cms.uielement"].Count == original) + " "
                    + (Values(nodeXml) == originalNode) + " " + (Values(nodeJson) == originalNode) + " " + original + " " + nodeJson.GetValue("FileName") + " " + ((object[])rootJson["children"]).Length;
            });

            Assert.Equal("True True True True ResourceName=CMS.Exported 2 report.pdf 1", result);
        }


        [Fact]
        public void StylesheetsAreWrappedWithoutEmptyOnesOrCharsetLines()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                // Each stylesheet name carries its text length: 38 for the charset one, 0 for the
                // empty one and 17 for the last.
                foreach (string text in new[] { "@charset \"utf-8\";\nbody { color: red; }", "", "p { margin: 0; }\n" })
                {
                    var stylesheet = new CssStylesheetInfo();
                    stylesheet.SetValue("StylesheetName", "css" + text.Length);
                    stylesheet.SetValue("StylesheetText", text);
                    stylesheet.Insert();
                }
                // The wrapper reads the StylesheetText column of every stylesheet in the
                // collection.
                var wrapper = new CSSWrapper(new InfoObjectCollection(CssStylesheetInfo.OBJECT_TYPE), "StylesheetText");
                return string.Join("|", wrapper.Cast<ObjectProperty>().Select(p => wrapper.GetObjectName(p) + "=" + p.Value));
            });

            // css0 is missing because it is empty. The charset line is gone from css38, whose text
            // now ends with \r\n, and css17 keeps its own \n.
            Assert.Equal("css38=body { color: red; }\r\n|css17=p { margin: 0; }\n", result);
        }


        [Fact]
        public void NodeClassNameIsFoundByClassIdOrElementName()
        {
            // The class name comes from the root element cms_file, from a NodeClassID looked up
            // for cms.blog, and from the top JSON key cms_folder, with underscores becoming dots.
            string result = SiteHost.Start().Eval(() =>
                CMSHierarchyHelper.GetNodeClassName("<cms_file><FileName>a</FileName></cms_file>", ExportFormatEnum.XML) + " "
                + CMSHierarchyHelper.GetNodeClassName("<NewDataSet><x><NodeClassID>" + WorkflowTests.Query("SELECT ClassID FROM CMS_Class WHERE ClassName = 'cms.blog'") + "</NodeClassID></x></NewDataSet>", ExportFormatEnum.XML) + " "
                + CMSHierarchyHelper.GetNodeClassName("{\"cms_folder\":{\"NodeName\":\"a\"}}", ExportFormatEnum.JSON));

            Assert.Equal("cms.file cms.blog cms.folder", result);
        }
    }
}
