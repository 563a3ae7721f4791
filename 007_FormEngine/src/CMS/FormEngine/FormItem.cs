using System.Xml;

using CMS.SiteProvider;
using CMS.DataEngine;
using CMS.Synchronization;

namespace CMS.FormEngine
{
    /// <summary>
    /// FormItem class provides the base for the instances of the item within the form.
    /// </summary>
    public abstract class FormItem
    {
        #region  "Methods"

        /// <summary>
        /// Copies this instance.
        /// </summary>
        public abstract FormItem Clone();


        /// <summary>
        /// Gets the XML node.
        /// </summary>
        /// <param name="doc"> Parent document</param>
        public abstract XmlNode GetXmlNode(System.Xml.XmlDocument doc);

        #endregion
    }
}
