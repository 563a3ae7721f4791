using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CMS.SalesForce
{
    /// <summary>
    /// Source of a mapped value on the CMS side.
    /// </summary>
    public enum MappingItemSourceTypeEnum
    {
        /// <summary>
        /// A form field of the object.
        /// </summary>
        Field = 0,

        /// <summary>
        /// A value of the object that is not a form field.
        /// </summary>
        MetaField = 1,

        /// <summary>
        /// A fixed entry of a picklist.
        /// </summary>
        PicklistEntry = 2,

        /// <summary>
        /// A macro.
        /// </summary>
        Macro = 3
    }


    /// <summary>
    /// Mapping of an entity attribute to its source.
    /// </summary>
    public sealed class MappingItem
    {
        /// <summary>
        /// Gets the name of the entity attribute.
        /// </summary>
        public string AttributeName { get; }

        /// <summary>
        /// Gets the name of the source (form field, meta field, picklist entry or macro).
        /// </summary>
        public string SourceName { get; }

        /// <summary>
        /// Gets the source type.
        /// </summary>
        public MappingItemSourceTypeEnum SourceType { get; }


        /// <summary>
        /// Constructor.
        /// </summary>
        public MappingItem(string attributeName, string sourceName, MappingItemSourceTypeEnum sourceType)
        {
            AttributeName = attributeName;
            SourceName = sourceName;
            SourceType = sourceType;
        }
    }


    /// <summary>
    /// Mapping between a SalesForce entity and a CMS object: its items and the entity attribute that holds the CMS object's identifier.
    /// </summary>
    public sealed class Mapping
    {
        /// <summary>
        /// Gets the name of the entity attribute that holds the CMS object's identifier.
        /// </summary>
        public string ExternalIdentifierAttributeName { get; }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public IEnumerable<MappingItem> Items { get; }


        /// <summary>
        /// Constructor.
        /// </summary>
        public Mapping(string externalIdentifierAttributeName, IEnumerable<MappingItem> items)
        {
            ExternalIdentifierAttributeName = externalIdentifierAttributeName;
            Items = items.ToList();
        }
    }


    /// <summary>
    /// Reads mappings stored as
    /// &lt;mapping externalIdentifierAttributeName="A"&gt;&lt;item attributeName="A" sourceName="S" sourceType="Field" /&gt;&lt;/mapping&gt;.
    /// </summary>
    public sealed class MappingSerializer
    {
        /// <summary>
        /// Reads the mapping from its XML.
        /// </summary>
        public Mapping DeserializeMapping(string content)
        {
            var document = new XmlDocument();
            document.LoadXml(content);
            var items = document.DocumentElement.SelectNodes("item").OfType<XmlElement>()
                .Select(e => new MappingItem(e.GetAttribute("attributeName"), e.GetAttribute("sourceName"), (MappingItemSourceTypeEnum)Enum.Parse(typeof(MappingItemSourceTypeEnum), e.GetAttribute("sourceType"))));

            return new Mapping(document.DocumentElement.GetAttribute("externalIdentifierAttributeName"), items);
        }
    }
}
