/*
 * Holds one binding that links a property of a named source web part to a target property of this
 * web part's consumer, and converts it to and from a "binding" XML element. The XmlNode
 * constructor copies each of the three attributes only when it is present, so any missing
 * attribute leaves its property at the empty default. GetXmlNode always writes all three
 * attributes, so reading a node and writing it back yields an element with every attribute set.
 */
using System.Xml;

using CMS.SettingsProvider;
using CMS.GlobalHelper;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Represents one web part binding.
    /// </summary>
    public class WebPartBindingInfo
    {
        #region "Variables"

        /// <summary>
        /// Fields start as empty strings so that a binding made by the parameterless constructor,
        /// or read from a node without some attribute, has non-null values.
        /// </summary>
        private string mSourceWebPart = "";
        private string mSourceProperty = "";
        private string mTargetProperty = "";
        
        #endregion


        #region "Properties"

        /// <summary>
        /// Source web part name.
        /// </summary>
        public string SourceWebPart
        {
            get
            {
                return mSourceWebPart;
            }
            set
            {
                mSourceWebPart = value;
            }
        }


        /// <summary>
        /// Source property name.
        /// </summary>
        public string SourceProperty
        {
            get
            {
                return mSourceProperty;
            }
            set
            {
                mSourceProperty = value;
            }
        }


        /// <summary>
        /// Target property name.
        /// </summary>
        public string TargetProperty
        {
            get
            {
                return mTargetProperty;
            }
            set
            {
                mTargetProperty = value;
            }
        }
        
        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public WebPartBindingInfo()
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sourceNode">XML source node</param>
        public WebPartBindingInfo(XmlNode sourceNode)
        {
            //Get values
            if (sourceNode != null)
            {
                // An absent attribute is skipped rather than read, because the indexer returns
                // null for it and reading Value would throw.
                if (sourceNode.Attributes["sourcewebpart"] != null)
                {
                    SourceWebPart = sourceNode.Attributes["sourcewebpart"].Value;
                }

                if (sourceNode.Attributes["sourceproperty"] != null)
                {
                    SourceProperty = sourceNode.Attributes["sourceproperty"].Value;
                }

                if (sourceNode.Attributes["targetproperty"] != null)
                {
                    TargetProperty = sourceNode.Attributes["targetproperty"].Value;
                }
            }
        }

        #endregion


        /// <summary>
        /// Constructs Xml node for the binding.
        /// </summary>        
        /// <param name="doc">Xml document</param>
        public XmlNode GetXmlNode(XmlDocument doc)
        {
            // Create the binding node
            XmlNode bindingNode = doc.CreateElement("binding");

            // The same three steps repeat for each attribute: create it from doc, set its value,
            // then append it to the element.
            XmlAttribute sourceWebPart = doc.CreateAttribute("sourcewebpart");
            sourceWebPart.Value = SourceWebPart;
            bindingNode.Attributes.Append(sourceWebPart);

            XmlAttribute sourceProperty = doc.CreateAttribute("sourceproperty");
            sourceProperty.Value = SourceProperty;
            bindingNode.Attributes.Append(sourceProperty);

            XmlAttribute targetproperty = doc.CreateAttribute("targetproperty");
            targetproperty.Value = TargetProperty;
            bindingNode.Attributes.Append(targetproperty);

            // The element is created by doc but not inserted anywhere, so the caller must append
            // it to the document tree.
            return bindingNode;
        }
    }
}
