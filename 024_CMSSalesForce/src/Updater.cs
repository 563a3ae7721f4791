using System;
using System.Linq;
using CMS.DataEngine;
using CMS.FormEngine;

namespace CMS.SalesForce
{
    /// <summary>
    /// Provides customized object update for KenticoCMS..
    /// </summary>
    public abstract class Updater
    {
        protected AttributeValueConverterFactory mAttributeValueConverterFactory;
        protected BaseInfo mBaseInfo;
        protected Mapping mMapping;
        protected Entity mEntity;
        protected FormInfo mFormInfo;


        /// <summary>
        /// Initialize an updater instance.
        /// </summary>
        /// <param name="attributeValueConverterFactory">Attribute value converter factory.</param>
        /// <param name="mapping">Mapping between SalesForce object and KenticoCMS object.</param>
        /// <param name="entity">Source SalesForce entity.</param>
        /// <param name="formInfo">Destination KenticoCMS form for form fields.</param>
        /// <param name="baseInfo">Destination KenticoCMS object.</param>
        public Updater(AttributeValueConverterFactory attributeValueConverterFactory, Mapping mapping, Entity entity, FormInfo formInfo, BaseInfo baseInfo)
        {
            mAttributeValueConverterFactory = attributeValueConverterFactory;
            mMapping = mapping;
            mEntity = entity;
            mFormInfo = formInfo;
            mBaseInfo = baseInfo;
        }


        /// <summary>
        /// Updates a KenticoCMS object.
        /// </summary>
        public void Update()
        {
            foreach (var item in mMapping.Items)
            {
                // Fields listed by LeadReplicationHelper.GetCustomizedFields are never written by
                // this method. The list is fetched again for each mapping item.
                if (LeadReplicationHelper.GetCustomizedFields().Contains(item.AttributeName))
                {
                    continue;
                }

                // Names are matched ignoring case. SingleOrDefault throws if two attributes share
                // a name. Items whose attribute is absent from the entity are skipped.
                var attribute = mEntity.Attributes.SingleOrDefault(a => a.Model.Name.Equals(item.AttributeName, StringComparison.OrdinalIgnoreCase));

                if (attribute != null)
                {
                    switch (item.SourceType)
                    {
                        case MappingItemSourceTypeEnum.PicklistEntry:
                            // Do nothing by default.
                            break;
                        case MappingItemSourceTypeEnum.Macro:
                            // Do nothing by default.
                            break;
                        case MappingItemSourceTypeEnum.MetaField:
                            UpdateMetaField(item, attribute);
                            break;
                        case MappingItemSourceTypeEnum.Field:
                            UpdateField(item, attribute);
                            break;
                        // A new source type needs a case here, or every update with such an item
                        // throws.
                        default:
                            throw new InvalidOperationException("Unsupported source type.");
                    }
                }
            }

            // The object is saved only when a mapped value actually changed, so identical data
            // causes no write.
            if (mBaseInfo.ChangedColumns().Any())
            {
                mBaseInfo.Update();
            }
        }


        /// <summary>
        /// When implemented overrided in a derived class, updates the meta fields of KenticoCMS object.
        /// </summary>
        /// <param name="item">Mapping item.</param>
        /// <param name="entityAttribute">Entity attribute.</param>
        protected abstract void UpdateMetaField(MappingItem item, EntityAttribute entityAttribute);


        /// <summary>
        /// Updates the form field of KenticoCMS object.
        /// </summary>
        /// <param name="item">Mapping item.</param>
        /// <param name="attribute">Entity attribute.</param>
        private void UpdateField(MappingItem item, EntityAttribute attribute)
        {
            // The form field is looked up by SourceName. Items naming a field that the form lacks
            // leave the object unchanged.
            var field = mFormInfo.GetFormField(item.SourceName);

            if (attribute != null && field != null)
            {
                var converter = mAttributeValueConverterFactory.CreateAttributeValueConverter(attribute.Model, field);

                // When the factory returns no converter for this attribute and field pair, the
                // value is left as it was.
                converter?.ConvertToBaseInfo(attribute, mBaseInfo);
            }
        }
    }
}
