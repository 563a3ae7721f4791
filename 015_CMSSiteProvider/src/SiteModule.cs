using System;
using System.Text.RegularExpressions;
using System.Web;

using CMS;
using CMS.Core;
using CMS.DataEngine;
using CMS.SiteProvider;

using Lucene.Net.Documents;

[assembly: RegisterModule(typeof(SiteModule))]

namespace CMS.SiteProvider
{
    /// <summary>
    /// The "cms.site" module: its commands build the search documents of the info objects over Lucene.Net.
    /// </summary>
    internal class SiteModule : Module
    {
        /// <summary>
        /// Module name.
        /// </summary>
        private const string MODULE_NAME = "cms.site";


        public SiteModule()
            : base(new ModuleMetadata(MODULE_NAME), false)
        {
        }


        /// <summary>
        /// Registers createsearchfield, addsearchfield and preparesearchcontentvalue.
        /// </summary>
        protected override void RegisterCommands()
        {
            RegisterCommand("createsearchfield", p => CreateSearchDocument((string)p[0], (string)p[1], Convert.ToString(p[2]), (DateTime)p[3], Convert.ToString(p[4])));
            RegisterCommand("addsearchfield", p =>
            {
                AddSearchField((Document)p[0], (string)p[1], p[2], (bool)p[3], (bool)p[4]);
                return null;
            });
            RegisterCommand("preparesearchcontentvalue", p => PrepareContentValue(Convert.ToString(p[0])));
        }


        /// <summary>
        /// New document of the object: its search type (_type), ID (_id), culture (_culture), creation date (_created) and site (_site), stored and not split into words.
        /// </summary>
        private static Document CreateSearchDocument(string type, string id, string culture, DateTime created, string site)
        {
            var doc = new Document();
            AddSearchField(doc, "_type", type, true, false);
            AddSearchField(doc, "_id", id, true, false);
            AddSearchField(doc, "_culture", culture, true, false);
            AddSearchField(doc, "_created", created, true, false);
            AddSearchField(doc, "_site", site, true, false);
            return doc;
        }


        /// <summary>
        /// Adds the indexed field; stored ones come back with a hit, tokenized ones are split into words.
        /// Null values add nothing; dates are written as yyyyMMddHHmmss.
        /// </summary>
        private static void AddSearchField(Document doc, string name, object value, bool store, bool tokenized)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return;
            }
            string text = (value is DateTime) ? ((DateTime)value).ToString("yyyyMMddHHmmss") : Convert.ToString(value);
            var type = new FieldType { IsIndexed = true, IsStored = store, IsTokenized = tokenized };
            type.Freeze();
            doc.Add(new Field(name, text, type));
        }


        /// <summary>
        /// Text of the content: scripts, styles and HTML tags removed, entities decoded, white space collapsed.
        /// </summary>
        private static string PrepareContentValue(string content)
        {
            string text = Regex.Replace(content ?? "", @"<(script|style)[^>]*>.*?</\1\s*>", " ", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, "<[^>]*>", " ");
            text = HttpUtility.HtmlDecode(text);
            return Regex.Replace(text, @"\s+", " ").Trim();
        }
    }
}
