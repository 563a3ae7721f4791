using System;
using System.Collections.Generic;
using System.Xml;

using CMS.GlobalHelper;

namespace CMS.Controls
{
    /// <summary>
    /// Rich transformation settings.
    /// </summary>
    public class RichTransformation
    {
        #region "Variables"

        Dictionary<UniViewItemType, string> mTemplates = new Dictionary<UniViewItemType, string>();

        string mID = String.Empty;
        string mClassName = String.Empty;

        #endregion


        #region "Properties"

        /// <summary>
        /// Rich transformation ID.
        /// </summary>
        public string ID
        {
            get
            {
                return mID;
            }
            set
            {
                mID = value;
            }
        }


        /// <summary>
        /// Class name.
        /// </summary>
        public string ClassName
        {
            get
            {
                return mClassName;
            }
            set
            {
                mClassName = value;
            }
        }


        /// <summary>
        /// Associative array of templates associated with the transformations.
        /// </summary>
        public Dictionary<UniViewItemType, string> Templates
        {
            get
            {
                return mTemplates;
            }
            set
            {
                mTemplates = value;
            }
        }
        #endregion
        #region "Public methods"

        /// <summary>
        /// Set transformation for the given UniViewItemType.
        /// </summary>
        /// <param name="item">UniViewItemType</param>
        /// <param name="transformationName">Transformation name</param>
        public void SetTransformation(UniViewItemType item, string transformationName)
        {
            mTemplates[item] = transformationName;
        }


        /// <summary>
        /// Returns transformation name for the given UniViewItem.
        /// </summary>
        public string GetTransformation(UniViewItemType item)
        {
            // Throws KeyNotFoundException if no template was ever set for this item type. A
            // deleted one returns null instead.
            return mTemplates[item];
        }


        /// <summary>
        /// Delete transformation for the current item.
        /// </summary>
        /// <param name="item">UniViewItemType</param>
        public void DeleteTransformation(UniViewItemType item)
        {
            // The key is kept with a null value rather than removed, so Templates.Count does not
            // drop. GetXML skips null or empty templates, so the entry is not written out.
            mTemplates[item] = null;
        }

        #endregion
    }

    /// <summary>
    /// Collection of rich transformations.
    /// </summary>
    public class TransformationCollection
    {
        /// <summary>
        /// Holds associative array of associative arrays of transformations.
        /// Example: transformation (clsname_header) for level 1 is stored in transformationLevels[1][clsname][header]
        /// </summary>
        Dictionary<int, Dictionary<string, RichTransformation>> transformationLevels = new Dictionary<int, Dictionary<string, RichTransformation>>();
        #region "Public methods"

        /// <summary>
        /// Set transformations for the given transformation.
        /// </summary>
        /// <param name="transObject">Rich transformation</param>
        /// <param name="level">Level index</param>
        public void SetTransformation(RichTransformation transObject, int level)
        {
            if ((transObject == null) && (String.IsNullOrEmpty(transObject.ID)))
            {
                return;
            }

            Dictionary<string, RichTransformation> transformations = null;

            if (transformationLevels.ContainsKey(level))
            {
                transformations = transformationLevels[level];
            }
            if (transformations == null)
            {
                transformations = new Dictionary<string, RichTransformation>();
            }

            // Keys are stored in lower case, so lookups by ID are case-insensitive as long as
            // callers lower-case too, as GetTransformation does.
            transformations[transObject.ID.ToLower()] = transObject;
            // Writing the level back covers the case where the level did not exist yet and a new
            // dictionary was created above.
            transformationLevels[level] = transformations;
        }


        /// <summary>
        /// Returns transformation for given ID from the defined level.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="level">Level index</param>
        public RichTransformation GetTransformation(string id, int level)
        {
            if ((transformationLevels.ContainsKey(level)) && (!String.IsNullOrEmpty(id)))
            {
                Dictionary<string, RichTransformation> transformations = transformationLevels[level];
                if (transformations != null && transformations.Count > 0)
                {
                    // The ID is lower-cased to match the form used when storing in
                    // SetTransformation.
                    if (transformations.ContainsKey(id.ToLower()))
                    {
                        return transformations[id.ToLower()];
                    }
                }
            }

            // Returns null for a missing level, an empty or null ID, or an unknown ID, rather than
            // throwing.
            return null;
        }


        /// <summary>
        /// Returns transformations on the given level.
        /// </summary>
        /// <param name="level">Level index</param>
        public Dictionary<string, RichTransformation> GetTransformations(int level)
        {
            // The indexer throws KeyNotFoundException when no transformation was ever set on this
            // level.
            return transformationLevels[level];
        }


        /// <summary>
        /// Delete rich transformation for the given level and ID.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="level">Level index</param>
        public void DeleteTransformation(string id, int level)
        {
            // This indexer throws when the level is absent. The ID is lower-cased to match the
            // form used when storing in SetTransformation.
            Dictionary<string, RichTransformation> transformations = transformationLevels[level];
            if (transformations != null && transformations.ContainsKey(id.ToLower()))
            {
                transformations.Remove(id.ToLower());
            }
        }


        /// <summary>
        /// Loads the transformations from the given XML.
        /// </summary>
        /// <param name="xml">XML</param>
        public void LoadFromXML(string xml)
        {
            if (!String.IsNullOrEmpty(xml))
            {
                XmlDocument level = new XmlDocument();
                level.LoadXml(xml);

                // Go through the all level
                foreach (XmlNode levelNode in level.DocumentElement.ChildNodes)
                {
                    // A missing or non-numeric "value" attribute puts the transformations on level
                    // 0.
                    int levelIndex = ValidationHelper.GetInteger((levelNode.Attributes["value"] != null) ? levelNode.Attributes["value"].Value : null, 0);

                    // Go through the transformation of the level
                    foreach (XmlNode transformation in levelNode.ChildNodes)
                    {
                        RichTransformation transObj = new RichTransformation();

                        // Go through the items
                        foreach (XmlAttribute item in transformation.Attributes)
                        {
                            string type = item.Name;
                            string value = item.Value;

                            // Get the class name
                            if (type.ToLower() == "value")
                            {
                                transObj.ClassName = value;
                                transObj.ID = value;
                            }
                            // Get the template name for particular transformation
                            else
                            {
                                // Enum.Parse is case-sensitive here and throws ArgumentException
                                // for an attribute name that is not a UniViewItemType member,
                                // which aborts the whole load.
                                transObj.SetTransformation((UniViewItemType)(Enum.Parse(typeof(UniViewItemType), type)), value);
                            }
                        }

                        // Do not save empty object
                        if (transObj.Templates.Count > 0)
                        {
                            SetTransformation(transObj, levelIndex);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns XML with transformations.
        /// </summary>
        public string GetXML()
        {
            XmlDocument xml = new XmlDocument();

            // Create the document
            XmlElement transformations = xml.CreateElement("Transformations");
            xml.AppendChild(transformations);

            // Go through all levels
            foreach (int i in transformationLevels.Keys)
            {
                XmlElement level = xml.CreateElement(String.Empty, "level", String.Empty);
                level.SetAttribute("value", i.ToString());
                // Prepending puts each level before the ones already written, so levels appear in
                // the reverse of dictionary enumeration order. Loading does not depend on that
                // order.
                xml.DocumentElement.PrependChild(level);

                Dictionary<string, RichTransformation> rTransformations = transformationLevels[i];

                // Go through all transformations
                foreach (RichTransformation transformation in rTransformations.Values)
                {
                    XmlElement transform = xml.CreateElement(String.Empty, "class", String.Empty);

                    // The ID is not written. Only the class name and the templates round-trip
                    // through this XML.
                    transform.SetAttribute("value", transformation.ClassName);

                    // Go through all features
                    foreach (UniViewItemType type in transformation.Templates.Keys)
                    {
                        string template = transformation.Templates[type];
                        // Item types that were deleted (null) or set empty produce no attribute,
                        // which keeps the output consistent with LoadFromXML. An empty attribute
                        // would otherwise reload as an empty template.
                        if (!String.IsNullOrEmpty(template))
                        {
                            // The enum member name becomes the attribute name, which is the form
                            // Enum.Parse expects when loading.
                            transform.SetAttribute(type.ToString(), template);
                        }
                    }

                    level.AppendChild(transform);
                }
            }

            // InnerXml gives the markup without an XML declaration, because none was added to the
            // document.
            return xml.InnerXml;
        }

        #endregion
    }
}
