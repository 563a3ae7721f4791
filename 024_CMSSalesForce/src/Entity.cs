using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using CMS.SalesForce.WebServiceClient;

namespace CMS.SalesForce
{
    /// <summary>
    /// Type of the values of an entity attribute.
    /// </summary>
    public enum EntityAttributeValueType
    {
        /// <summary>
        /// Text (also IDs, references, picklists, e-mails, phones, URLs).
        /// </summary>
        String = 0,

        /// <summary>
        /// True or false.
        /// </summary>
        Boolean = 1,

        /// <summary>
        /// Whole number.
        /// </summary>
        Integer = 2,

        /// <summary>
        /// Number with a fraction (also currency and percent).
        /// </summary>
        Double = 3,

        /// <summary>
        /// Date.
        /// </summary>
        Date = 4,

        /// <summary>
        /// Date and time.
        /// </summary>
        DateTime = 5
    }


    /// <summary>
    /// Description of an entity (SalesForce object type) and its attributes.
    /// </summary>
    public sealed class EntityModel
    {
        /// <summary>
        /// Gets the entity name.
        /// </summary>
        public string Name { get; }


        /// <summary>
        /// Gets the entity label.
        /// </summary>
        public string Label { get; }


        /// <summary>
        /// Gets the attribute models.
        /// </summary>
        public IEnumerable<EntityAttributeModel> AttributeModels { get; }


        /// <summary>
        /// Constructor.
        /// </summary>
        public EntityModel(string name, string label, IEnumerable<EntityAttributeModel> attributeModels)
        {
            Name = name;
            Label = label;
            AttributeModels = attributeModels.ToList();
        }


        /// <summary>
        /// The model of the attribute of the name (ignoring case), or null.
        /// </summary>
        public EntityAttributeModel GetAttributeModel(string name)
        {
            return AttributeModels.FirstOrDefault(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }
    }


    /// <summary>
    /// Description of an entity attribute: name, value type, whether it takes null, and the integer digits of a number.
    /// </summary>
    public sealed class EntityAttributeModel
    {
        /// <summary>
        /// Gets or sets the attribute name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the attribute label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the type of the values.
        /// </summary>
        public EntityAttributeValueType Type { get; set; }

        /// <summary>
        /// Gets or sets whether the attribute takes null.
        /// </summary>
        public bool IsNullable { get; set; }

        /// <summary>
        /// Gets or sets the number of integer digits a numeric value can have.
        /// </summary>
        public int IntegerPrecision { get; set; }


        /// <summary>
        /// Constructor.
        /// </summary>
        public EntityAttributeModel()
        {
        }


        /// <summary>
        /// Model of the field of a describeSObject result.
        /// </summary>
        internal EntityAttributeModel(Field field)
        {
            Name = field.name;
            Label = field.label;
            IsNullable = field.nillable;
            switch (field.type)
            {
                case "boolean":
                    Type = EntityAttributeValueType.Boolean;
                    break;
                case "int":
                    Type = EntityAttributeValueType.Integer;
                    IntegerPrecision = field.digits;
                    break;
                case "double":
                case "currency":
                case "percent":
                    Type = EntityAttributeValueType.Double;
                    IntegerPrecision = field.precision - field.scale;
                    break;
                case "date":
                    Type = EntityAttributeValueType.Date;
                    break;
                case "datetime":
                    Type = EntityAttributeValueType.DateTime;
                    break;
                default:
                    Type = EntityAttributeValueType.String;
                    break;
            }
        }
    }


    /// <summary>
    /// Attribute of an entity with its value.
    /// </summary>
    public sealed class EntityAttribute
    {
        /// <summary>
        /// Gets the attribute model.
        /// </summary>
        public EntityAttributeModel Model { get; }

        /// <summary>
        /// Gets or sets the value, null for none.
        /// </summary>
        public object Value { get; set; }


        /// <summary>
        /// Constructor.
        /// </summary>
        public EntityAttribute(EntityAttributeModel model, object value)
        {
            Model = model;
            Value = value;
        }
    }


    /// <summary>
    /// Entity (SalesForce object) of a model with the values of its attributes.
    /// </summary>
    public sealed class Entity
    {
        private readonly List<EntityAttribute> mAttributes = new List<EntityAttribute>();


        /// <summary>
        /// Gets the entity model.
        /// </summary>
        public EntityModel Model { get; }


        /// <summary>
        /// Gets the attributes that have a value (null included).
        /// </summary>
        public IEnumerable<EntityAttribute> Attributes => mAttributes;


        /// <summary>
        /// Gets the entity ID (attribute Id), null when not set.
        /// </summary>
        public string Id => this["Id"] as string;


        /// <summary>
        /// Constructor.
        /// </summary>
        public Entity(EntityModel model)
        {
            Model = model;
        }


        /// <summary>
        /// Gets or sets the value of the attribute of the name; the model must have the attribute.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return mAttributes.FirstOrDefault(a => a.Model.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
            }
            set
            {
                var attribute = mAttributes.FirstOrDefault(a => a.Model.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (attribute != null)
                {
                    attribute.Value = value;
                    return;
                }

                var model = Model.GetAttributeModel(name) ?? throw new ArgumentException($"Entity {Model.Name} has no attribute {name}.");
                mAttributes.Add(new EntityAttribute(model, value));
            }
        }
    }


    /// <summary>
    /// Reads the entity of an outbound message (the notification's sf:sObject) by its model.
    /// </summary>
    public sealed class EntitySerializer
    {
        private const string XSI_NS = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly XmlDocument mDocument;
        private readonly XmlNamespaceManager mNamespaceManager;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="document">Outbound message.</param>
        /// <param name="namespaceManager">Namespace manager with the prefixes soapenv and sf (outbound messages).</param>
        public EntitySerializer(XmlDocument document, XmlNamespaceManager namespaceManager)
        {
            mDocument = document;
            mNamespaceManager = namespaceManager;
        }


        /// <summary>
        /// Reads the entity: the values of the attributes the model has (xsi:nil is null); other elements are skipped.
        /// A message without sObject gives an entity without attributes.
        /// </summary>
        public Entity Deserialize(EntityModel model)
        {
            var entity = new Entity(model);
            var sObject = mDocument.DocumentElement.SelectSingleNode("soapenv:Body/sf:notifications/sf:Notification/sf:sObject", mNamespaceManager);
            if (sObject == null)
            {
                return entity;
            }

            foreach (var element in sObject.ChildNodes.OfType<XmlElement>())
            {
                var attributeModel = model.GetAttributeModel(element.LocalName);
                if (attributeModel != null)
                {
                    entity[attributeModel.Name] = (element.GetAttribute("nil", XSI_NS) == "true") ? null : ReadValue(attributeModel.Type, element.InnerText);
                }
            }

            return entity;
        }


        private static object ReadValue(EntityAttributeValueType type, string text)
        {
            switch (type)
            {
                case EntityAttributeValueType.Boolean:
                    return XmlConvert.ToBoolean(text);
                case EntityAttributeValueType.Integer:
                    return XmlConvert.ToInt32(text);
                case EntityAttributeValueType.Double:
                    return XmlConvert.ToDouble(text);
                case EntityAttributeValueType.Date:
                case EntityAttributeValueType.DateTime:
                    return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Local);
                default:
                    return text;
            }
        }
    }
}
