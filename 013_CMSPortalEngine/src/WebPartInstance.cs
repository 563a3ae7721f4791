using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Page template of web part zones: from the template's web parts XML, &lt;page&gt; with &lt;webpartzone id=".."&gt;
    /// elements holding &lt;webpart controlid=".." type=".."&gt; elements with &lt;property name=".."&gt; values.
    /// </summary>
    public class PageTemplateInstance
    {
        /// <summary>The template the instance is of.</summary>
        public PageTemplateInfo ParentPageTemplate { get; set; }

        /// <summary>Zones of the template.</summary>
        public List<WebPartZoneInstance> WebPartZones { get; } = new List<WebPartZoneInstance>();


        /// <summary>
        /// Instance of the web parts XML; empty gives no zones.
        /// </summary>
        public PageTemplateInstance(string webPartsXml)
        {
            if (string.IsNullOrEmpty(webPartsXml))
            {
                return;
            }
            var doc = new XmlDocument();
            doc.LoadXml(webPartsXml);
            foreach (XmlElement zone in doc.DocumentElement.SelectNodes("webpartzone"))
            {
                WebPartZones.Add(new WebPartZoneInstance(zone) { ParentTemplateInstance = this });
            }
        }


        /// <summary>
        /// The zone of the ID (ignoring case), or null.
        /// </summary>
        public WebPartZoneInstance GetZone(string zoneId)
        {
            return WebPartZones.FirstOrDefault(z => string.Equals(z.ZoneID, zoneId, StringComparison.OrdinalIgnoreCase));
        }
    }


    /// <summary>
    /// Web part zone of a page template with its web parts.
    /// </summary>
    public class WebPartZoneInstance
    {
        /// <summary>Zone ID.</summary>
        public string ZoneID { get; set; }

        /// <summary>Web parts, in order.</summary>
        public List<WebPartInstance> WebParts { get; } = new List<WebPartInstance>();

        /// <summary>Template of the zone.</summary>
        public PageTemplateInstance ParentTemplateInstance { get; set; }


        /// <summary>
        /// Zone of the &lt;webpartzone&gt; element.
        /// </summary>
        public WebPartZoneInstance(XmlElement zone)
        {
            ZoneID = zone.GetAttribute("id");
            foreach (XmlElement part in zone.SelectNodes("webpart"))
            {
                WebParts.Add(new WebPartInstance(part) { ParentZone = this });
            }
        }
    }


    /// <summary>
    /// Web part placed in a zone: its control ID, web part type (code name) and property values.
    /// </summary>
    public class WebPartInstance
    {
        private readonly Hashtable mProperties = new Hashtable(StringComparer.OrdinalIgnoreCase);


        /// <summary>Control ID.</summary>
        public string ControlID { get; set; }

        /// <summary>Code name of the web part.</summary>
        public string WebPartType { get; set; }

        /// <summary>Zone of the web part.</summary>
        public WebPartZoneInstance ParentZone { get; set; }


        /// <summary>
        /// Web part of the &lt;webpart&gt; element.
        /// </summary>
        public WebPartInstance(XmlElement part)
        {
            ControlID = part.GetAttribute("controlid");
            WebPartType = part.GetAttribute("type");
            foreach (XmlElement property in part.SelectNodes("property"))
            {
                mProperties[property.GetAttribute("name")] = property.InnerText;
            }
        }


        /// <summary>
        /// Value of the property, or null.
        /// </summary>
        public object GetValue(string name)
        {
            return mProperties[name];
        }


        /// <summary>
        /// Sets the value of the property.
        /// </summary>
        public void SetValue(string name, object value)
        {
            mProperties[name] = value;
        }
    }


    /// <summary>
    /// Helpers of the portal engine pages.
    /// </summary>
    public static class PortalHelper
    {
        /// <summary>
        /// Includes the script of the design mode layouts (editing web part properties in place) once per page.
        /// </summary>
        public static void RegisterLayoutsScript(System.Web.UI.Page page)
        {
            page.ClientScript.RegisterClientScriptInclude(typeof(PortalHelper), "layouts", page.ResolveUrl("~/cmsscripts/DesignMode/Layouts.js"));
        }
    }
}
