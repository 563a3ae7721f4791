using System;
using System.Collections.Generic;

using CMS.ContactManagement;
using CMS.DataEngine;
using CMS.FormEngine;
using CMS.SettingsProvider;

namespace CMS.SalesForce
{
    /// <summary>
    /// Updates a contact from a SalesForce lead.
    /// </summary>
    public class ContactUpdater : Updater
    {
        /// <summary>
        /// Initialize an updater instance.
        /// </summary>
        /// <param name="attributeValueConverterFactory">Attribute value converter factory.</param>
        /// <param name="mapping">Mapping between SalesForce lead and contact.</param>
        /// <param name="entity">Source SalesForce lead.</param>
        /// <param name="formInfo">Contact form.</param>
        /// <param name="contact">Destination contact.</param>
        public ContactUpdater(AttributeValueConverterFactory attributeValueConverterFactory, Mapping mapping, Entity entity, FormInfo formInfo, BaseInfo contact)
            : base(attributeValueConverterFactory, mapping, entity, formInfo, contact)
        {
        }


        /// <summary>
        /// Updates the contact's value that is no form field (the column named by the item) with the attribute's value.
        /// </summary>
        /// <param name="item">Mapping item.</param>
        /// <param name="entityAttribute">Entity attribute.</param>
        protected override void UpdateMetaField(MappingItem item, EntityAttribute entityAttribute)
        {
            mBaseInfo.SetValue(item.SourceName, entityAttribute.Value);
        }
    }


    /// <summary>
    /// Settings of the lead replication.
    /// </summary>
    public static class LeadReplicationHelper
    {
        /// <summary>
        /// Names of the lead attributes that a customized replication handles itself, so the mapping does not write them:
        /// the setting CMSSalesForceLeadReplicationCustomizedFields, separated by semicolons.
        /// </summary>
        public static HashSet<string> GetCustomizedFields()
        {
            string fields = SettingsKeyInfoProvider.GetValue("CMSSalesForceLeadReplicationCustomizedFields") ?? "";

            return new HashSet<string>(fields.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.OrdinalIgnoreCase);
        }
    }


    /// <summary>
    /// Provides the form of the contacts.
    /// </summary>
    public class ContactFormInfoProvider
    {
        /// <summary>
        /// The contact form: the form definition of the class om.contact.
        /// </summary>
        public FormInfo GetFormInfo()
        {
            return new FormInfo(DataClassInfoProvider.GetDataClass(ContactInfo.OBJECT_TYPE).ClassFormDefinition);
        }
    }
}
