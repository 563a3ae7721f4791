/*
 * Holds XML descriptors for site export, one per data area, each a public static string built
 * once, when the type is first used, by inserting the format version into a template. Every
 * descriptor has one root element whose version attribute carries that value. Inside it is either
 * one query element or several named section elements, each with its own query. A query element
 * names a dotted source query or an externalfunction, plus optional column attributes such as
 * selectioncolumn, excludecolumn, subexcludecolumn and dataformat. The class is abstract and has
 * only static members, so it is used through the type name and cannot be instantiated.
 */
using System;

namespace CMS.ImportExport
{
    /// <summary>
    /// Represents a set of constans related to export (importing) of a site.
    /// </summary>
    public abstract class ExportSchema
    {
        #region "Public properties"

        /// <summary>
        /// Gets the current version of the format used to export a site. Format for versions is major.minor.
        /// </summary>
        public static string Version
        {
            // The getter reads no state and returns a literal, so the static field initializers
            // below can call it in any order. If Version were instead a static field declared
            // after them, initializers would run in textual order. They would then read null, and
            // string.Format would write version="" into every descriptor.
            get
            {
                // Changing this literal changes the version attribute in every descriptor below:
                // with "2.3", SITEINFO_XML would begin <siteinfo version="2.3">. The descriptors
                // are computed once at type initialization, so later reads of a field do not call
                // this getter again.
                return "2.2";
            }
        }


        /// <summary>
        /// Format replaces only {0}, and the templates contain no other braces. Any literal brace
        /// added to a template must be doubled ({{ or }}). Otherwise string.Format throws
        /// FormatException during type initialization, which surfaces as
        /// TypeInitializationException on the first use of any ExportSchema member. Traced through,
        /// this one yields &lt;siteinfo version="2.2"&gt;&lt;sites&gt; with the site query, then a
        /// domainaliases section with its own query.
        /// </summary>
        public static string SITEINFO_XML = string.Format(@"<siteinfo version=""{0}""><sites><query source=""cms.site.selectSiteForExport"" excludecolumn=""SiteName"" dataformat=""dataset""/></sites><domainaliases><query source=""cms.site.selectDomainAliasForExport"" excludecolumn=""SiteDomainAliasName"" dataformat=""dataset""/></domainaliases></siteinfo>", Version);
        /// <summary>
        /// Two sections, keys and categories, each with one query. In the categories query
        /// dataformat comes before excludecolumn, but attribute order carries no meaning in XML.
        /// </summary>
        public static string SETTINGS_XML = string.Format(@"<settings version=""{0}""><keys><query source=""cms.site.selectSettingKeyForExport"" excludecolumn=""KeyName"" dataformat=""dataset""/></keys><categories><query source=""cms.site.selectSettingCategoryForExport"" dataformat=""dataset"" excludecolumn=""CategoryDisplayName""/></categories></settings>", Version);
        /// <summary>
        /// Four sections. The queries and transformations sections add subexcludecolumn with a
        /// second column name beside selectioncolumn and excludecolumn. The allowedchildclasses
        /// query carries no column attributes, only dataformat.
        /// </summary>
        public static string DOCUMENTTYPES_XML = string.Format(@"<documenttypes version=""{0}""><types><query source=""cms.class.selectDocumentTypeForExport"" selectioncolumn=""ClassName"" excludecolumn=""ClassName"" dataformat=""dataset""/></types><queries><query source=""cms.query.selectQueryForExport"" selectioncolumn=""ClassName"" excludecolumn=""ClassName"" subexcludecolumn=""QueryName"" dataformat=""dataset""/></queries><transformations><query source=""cms.transformation.selectTransformationForExport"" selectioncolumn=""ClassName"" excludecolumn=""ClassName"" subexcludecolumn=""TransformationName"" dataformat=""dataset""/></transformations><allowedchildclasses><query source=""cms.class.selectAllowedChildClassesForExport"" dataformat=""dataset""/></allowedchildclasses></documenttypes>", Version);
        /// <summary>
        /// Two sections, systemtables and systemtablesqueries. Only the first query has a
        /// selectioncolumn; both name an excludecolumn.
        /// </summary>
        public static string SYSTEMTABLES_XML = string.Format(@"<systemtablesinfo  version=""{0}""><systemtables><query source=""cms.class.selectSystemTablesForExport"" selectioncolumn=""ClassName"" excludecolumn=""ClassName"" dataformat=""dataset""/></systemtables><systemtablesqueries><query source=""cms.query.selectSystemTablesQueryForExport"" excludecolumn=""QueryName"" dataformat=""dataset""/></systemtablesqueries></systemtablesinfo>", Version);
        /// <summary>
        /// Single-query layout: the query sits directly under the root element instead of inside a
        /// named section, as in MODULES_XML and CULTURES_XML.
        /// </summary>
        public static string USERS_XML = string.Format(@"<users version=""{0}""><query source=""cms.user.selectUserForExport"" selectioncolumn=""UserName"" excludecolumn=""UserName"" dataformat=""dataset""/></users>", Version);
        public static string MODULES_XML = string.Format(@"<modules version=""{0}""><query source=""cms.resource.selectResourceForExport"" excludecolumn=""ResourceName"" dataformat=""dataset""/></modules>", Version);
        /// <summary>
        /// The root element is rolesinfo, not roles, so root names do not follow field names and
        /// must be read from the strings themselves. The relationships query carries no
        /// excludecolumn.
        /// </summary>
        public static string ROLES_XML = string.Format(@"<rolesinfo version=""{0}""><roles><query source=""cms.role.selectRoleForExport"" excludecolumn=""RoleName"" dataformat=""dataset""/></roles><relationships><query source=""cms.userrole.selectUserRoleForExport"" dataformat=""dataset""/></relationships></rolesinfo>", Version);
        /// <summary>
        /// The names query has an excludecolumn; the matrixes query has only dataformat.
        /// </summary>
        public static string PERMISSIONS_XML = string.Format(@"<permissions version=""{0}""><names><query source=""cms.permission.selectPermissionForExport"" excludecolumn=""PermissionName"" dataformat=""dataset""/></names><matrixes><query source=""cms.permission.selectRolePermissionForExport"" dataformat=""dataset""/></matrixes></permissions>", Version);
        public static string CULTURES_XML = string.Format(@"<cultures version=""{0}""><query source=""cms.culture.selectCultureForExport"" dataformat=""dataset""/></cultures>", Version);
        /// <summary>
        /// Three sections: pagetemplates, categories and layouts. The pagetemplates and layouts
        /// queries each use one column name for both selectioncolumn and excludecolumn.
        /// </summary>
        public static string PAGETEMPLATES_XML = string.Format(@"<pagetemplatesinfo version=""{0}""><pagetemplates><query source=""cms.pagetemplate.selectPageTemplateForExport"" selectioncolumn=""PageTemplateCodeName"" excludecolumn=""PageTemplateCodeName"" dataformat=""dataset""/></pagetemplates><categories><query source=""cms.pagetemplatecategory.selectPageTemplateCategoryForExport"" excludecolumn=""CategoryDisplayName"" dataformat=""dataset""/></categories><layouts><query source=""cms.layout.selectLayoutForExport"" selectioncolumn=""LayoutCodeName"" excludecolumn=""LayoutCodeName"" dataformat=""dataset""/></layouts></pagetemplatesinfo>", Version);
        /// <summary>
        /// The documents section holds a query with externalfunction="selectNodes" and no source or
        /// dataformat attribute, so it names a function instead of a dotted query. The acls and
        /// aclitems sections use ordinary source queries with dataformat="dataset".
        /// </summary>
        public static string DOCUMENTS_XML = string.Format(@"<documentsinfo version=""{0}""><documents><query externalfunction=""selectNodes""/></documents><acls><query source=""cms.acl.selectAclForExport"" dataformat=""dataset""/></acls><aclitems><query source=""cms.aclitem.selectAclItemForExport"" dataformat=""dataset""/></aclitems></documentsinfo>", Version);
        /// <summary>
        /// Local and global email templates sit in separate sections, each with its own source
        /// query and the same excludecolumn.
        /// </summary>
        public static string EMAILTEMPLATES_XML = string.Format(@"<emailtemplates version=""{0}""><local><query source=""cms.emailtemplate.selectLocalEmailTemplateForExport"" excludecolumn=""EmailTemplateName"" dataformat=""dataset""/></local><global><query source=""cms.emailtemplate.selectGlobalEmailTemplateForExport"" excludecolumn=""EmailTemplateName"" dataformat=""dataset""/></global></emailtemplates>", Version);
        /// <summary>
        /// Four sections in this order: workflowscopes, workflows, workflowsteps and
        /// workflowsteproles. Only workflows and workflowsteps carry an excludecolumn.
        /// </summary>
        public static string WORKFLOWS_XML = string.Format(@"<workflowsinfo version=""{0}""><workflowscopes><query source=""cms.workflowscope.selectWorkflowScopeForExport"" dataformat=""dataset""/></workflowscopes><workflows><query source=""cms.workflow.selectWorkFlowForExport"" excludecolumn=""WorkflowName"" dataformat=""dataset""/></workflows><workflowsteps><query source=""cms.workflowstep.selectWorkFlowStepForExport"" excludecolumn=""StepName"" dataformat=""dataset""/></workflowsteps><workflowsteproles><query source=""cms.workflowstep.selectWorkFlowStepRolesForExport"" dataformat=""dataset""/></workflowsteproles></workflowsinfo>", Version);
        public static string WORKFLOWHISTORIES_XML = string.Format(@"<workflowhistories version=""{0}""><query source=""cms.workflowhistory.selectWorkFlowHistoryForExport"" dataformat=""dataset""/></workflowhistories>", Version);
        public static string VERSIONHISTORIES_XML = string.Format(@"<versionhistories version=""{0}""><query source=""cms.versionhistory.selectVersionHistoryForExport"" dataformat=""dataset""/></versionhistories>", Version);
        /// <summary>
        /// Two sections, histories and relations, each with one source query and no column
        /// attributes besides dataformat.
        /// </summary>
        public static string ATTACHMENTHISTORIES_XML = string.Format(@"<attachmenthistories version=""{0}""><histories><query source=""cms.attachmenthistory.selectAttachmentHistoryForExport"" dataformat=""dataset""/></histories><relations><query source=""cms.attachmenthistory.selectVersionAttachmentForExport"" dataformat=""dataset""/></relations></attachmenthistories>", Version);
        /// <summary>
        /// In the containers query, selectioncolumn (ContainerName) and excludecolumn
        /// (ContainerDisplayName) name different columns. In the webparts query, both attributes
        /// name WebPartName.
        /// </summary>
        public static string WEBPARTS_XML = string.Format(@"<webpartsinfo version=""{0}""><webparts><query source=""cms.webpart.selectWebpartsForExport"" selectioncolumn=""WebPartName"" excludecolumn=""WebPartName"" dataformat=""dataset""/></webparts><categories><query source=""cms.webpartcategory.selectWebpartCategoryForExport"" excludecolumn=""CategoryDisplayName"" dataformat=""dataset""/></categories><containers><query source=""cms.webpartcontainer.selectWebpartContainerForExport"" selectioncolumn=""ContainerName"" excludecolumn=""ContainerDisplayName"" dataformat=""dataset""/></containers></webpartsinfo>", Version);
        public static string FORMUSERCONTROLS_XML = string.Format(@"<formusercontrols version=""{0}""><query source=""cms.formusercontrol.selectControlsForExport"" selectioncolumn=""UserControlCodeName"" excludecolumn=""UserControlCodeName"" dataformat=""dataset""/></formusercontrols>", Version);
        public static string CSSSTYLESHEETS_XML = string.Format(@"<cssstylesheets version=""{0}""><query source=""cms.cssstylesheet.selectStyleSheetsForExport"" selectioncolumn=""StylesheetName"" excludecolumn=""StylesheetName"" dataformat=""dataset""/></cssstylesheets>", Version);
        /// <summary>
        /// Two sections. The uicultures query has no excludecolumn; the translationstrings query
        /// excludes StringKey.
        /// </summary>
        public static string RESOURCES_XML = string.Format(@"<resources version=""{0}""><uicultures><query source=""cms.uiculture.selectUICulturesForExport"" dataformat=""dataset""/></uicultures><translationstrings><query source=""cms.resources.selectResourceSringsForExport"" excludecolumn=""StringKey"" dataformat=""dataset""/></translationstrings></resources>", Version);
        public static string ATTACHMENTS_XML = string.Format(@"<attachments version=""{0}""><query source=""cms.attachment.selectAttachmentsForExport"" dataformat=""dataset""/></attachments>", Version);
        public static string INLINECONTROLS_XML = string.Format(@"<inlinecontrols version=""{0}""><query source=""cms.inlinecontrol.selectInlineControlsForExport"" selectioncolumn=""ControlName"" excludecolumn=""ControlName"" dataformat=""dataset""/></inlinecontrols>", Version);
        /// <summary>
        /// The names section has an excludecolumn; the relationships section query has only
        /// dataformat.
        /// </summary>
        public static string RELATIONSHIPS_XML = string.Format(@"<relationshipinfo version=""{0}""><names><query source=""cms.relationshipname.selectRelationshipNamesForExport"" excludecolumn=""RelationshipName"" dataformat=""dataset""/></names><relationships><query source=""cms.relationship.selectRelationForExport"" dataformat=""dataset""/></relationships></relationshipinfo>", Version);
        /// <summary>
        /// The data section pairs externalfunction="exportBizFormsData" with a parameter attribute
        /// holding a dotted query name. It is the only descriptor here with a parameter. That query
        /// element closes with a space before /&gt;, which XML treats like the others.
        /// </summary>
        public static string BIZFORMS_XML = string.Format(@"<bizforminfo version=""{0}""><data><query externalfunction=""exportBizFormsData"" parameter=""cms.class.selectBizFormClassesForExport"" /></data><bizforms><query source=""cms.form.selectBizFormsForExport"" dataformat=""dataset""/></bizforms></bizforminfo>", Version);
        /// <summary>
        /// Newsletter sources start with the newsletter prefix rather than cms. Forum, staging and
        /// ecommerce descriptors further down likewise use their own prefixes.
        /// </summary>
        public static string NEWSLETTERS_XML = string.Format(@"<newsletterinfo version=""{0}""><newsletters><query source=""newsletter.newsletter.selectNewsletterNewslettersForExport"" excludecolumn=""NewsletterDisplayName"" dataformat=""dataset""/></newsletters><emailtemplates><query source=""newsletter.emailtemplate.selectNewsletterEmailTemplatesForExport"" excludecolumn=""TemplateDisplayName"" dataformat=""dataset""/></emailtemplates><issues><query source=""newsletter.issue.selectNewsletterIssuesForExport"" excludecolumn=""IssueSubject"" dataformat=""dataset""/></issues></newsletterinfo>", Version);
        public static string NEWSLETTERSUBSCRIBERS_XML = string.Format(@"<subscriberinfo version=""{0}""><subscribers><query source=""newsletter.subscriber.selectNewsletterSubscribersForExport"" excludecolumn=""SubscriberFirstName"" dataformat=""dataset""/></subscribers><relations><query source=""newsletter.subscribernewsletter.selectNewsletterRelationsForExport"" dataformat=""dataset""/></relations></subscriberinfo>", Version);
        /// <summary>
        /// Single-query layout that excludes the LicenseDomain column.
        /// </summary>
        public static string LICENSEKEYS_XML = string.Format(@"<licensekeys version=""{0}""><query source=""cms.licensekey.selectLicenseKeysForExport"" excludecolumn=""LicenseDomain"" dataformat=""dataset""/></licensekeys>", Version);
        public static string SCHEDULEDTASKS_XML = string.Format(@"<scheduledtasks version=""{0}""><query source=""cms.scheduledtask.selectScheduledTasksForExport"" excludecolumn=""TaskDisplayName"" dataformat=""dataset""/></scheduledtasks>", Version);
        /// <summary>
        /// Four sections: forumgroups, forumforums, forumposts and forumroles. The last has no
        /// excludecolumn, and its source shares the forums.forum prefix with the forumforums query.
        /// </summary>
        public static string FORUMS_XML = string.Format(@"<foruminfo version=""{0}""><forumgroups><query source=""forums.forumgroup.selectForumGroupsForExport"" excludecolumn=""GroupDisplayName"" dataformat=""dataset""/></forumgroups><forumforums><query source=""forums.forum.selectForumForumsForExport"" excludecolumn=""ForumDisplayName"" dataformat=""dataset""/></forumforums><forumposts><query source=""forums.forumpost.selectForumPostsForExport"" excludecolumn=""PostSubject"" dataformat=""dataset""/></forumposts><forumroles><query source=""forums.forum.selectForumRolesForExport"" dataformat=""dataset""/></forumroles></foruminfo>", Version);
        public static string FORUMSUBSCRIPTIONS_XML = string.Format(@"<forumsubscriptions version=""{0}""><query source=""forums.forumsubscription.selectForumSubscriptionsForExport"" dataformat=""dataset""/></forumsubscriptions>", Version);
        /// <summary>
        /// Two sections, countries and states, each excluding its display-name column.
        /// </summary>
        public static string COUNTRIES_XML = string.Format(@"<countryinfo version=""{0}""><countries><query source=""cms.country.selectCountriesForExport"" excludecolumn=""CountryDisplayName"" dataformat=""dataset""/></countries><states><query source=""cms.state.selectStatesForExport"" excludecolumn=""StateDisplayName"" dataformat=""dataset""/></states></countryinfo>", Version);
        public static string STAGING_SERVERS_XML = string.Format(@"<stagingservers version=""{0}""><query source=""staging.server.selectStagingServersForExport"" excludecolumn=""ServerDisplayName"" dataformat=""dataset""/></stagingservers>", Version);
        /// <summary>
        /// The source prefix is written cms.WebFarmServer with capitals, unlike the lowercase
        /// prefixes elsewhere; it is kept exactly as written.
        /// </summary>
        public static string WEBFARM_SERVERS_XML = string.Format(@"<webfarmservers version=""{0}""><query source=""cms.WebFarmServer.selectWebFarmServersForExport"" excludecolumn=""ServerDisplayName"" dataformat=""dataset""/></webfarmservers>", Version);
        /// <summary>
        /// Each COM_ descriptor from here to the end draws on ecommerce sources and inserts the
        /// same Version value.
        /// </summary>
        public static string COM_OPTIONS_XML = string.Format(@"<options version=""{0}""><shippingoptions><query source=""ecommerce.shippingoption.selectShippingOptionsForExport"" excludecolumn=""ShippingOptionName"" dataformat=""dataset""/></shippingoptions><paymentoptions><query source=""ecommerce.paymentoption.selectPaymentOptionsForExport"" excludecolumn=""PaymentOptionName"" dataformat=""dataset""/></paymentoptions></options>", Version);
        public static string COM_STATUS_XML = string.Format(@"<status version=""{0}""><internalstatus><query source=""ecommerce.internalstatus.selectInternalStatusForExport"" excludecolumn=""InternalStatusDisplayName"" dataformat=""dataset""/></internalstatus><publicstatus><query source=""ecommerce.publicstatus.selectPublicStatusForExport"" excludecolumn=""PublicStatusDisplayName"" dataformat=""dataset""/></publicstatus></status>", Version);
        public static string COM_ORDERSTATUS_XML = string.Format(@"<orderstatus version=""{0}""><query source=""ecommerce.orderstatus.selectOrderStatusForExport"" excludecolumn=""StatusDisplayName"" dataformat=""dataset""/></orderstatus>", Version);
        /// <summary>
        /// The currency query has an excludecolumn; the currencyexrate query has only dataformat.
        /// </summary>
        public static string COM_CURRENCIES_XML = string.Format(@"<currencyinfo version=""{0}""><currency><query source=""ecommerce.currency.selectCurrencyForExport"" excludecolumn=""CurrencyName"" dataformat=""dataset""/></currency><currencyexrate><query source=""ecommerce.currency.selectCurrencyExchangeRateForExport"" dataformat=""dataset""/></currencyexrate></currencyinfo>", Version);
        public static string COM_DEPARTMENTS_XML = string.Format(@"<departments version=""{0}""><query source=""ecommerce.department.selectDepartmentsForExport"" excludecolumn=""DepartmentDisplayName"" dataformat=""dataset""/></departments>", Version);
        public static string COM_MANUFACTURERS_XML = string.Format(@"<manufacturers version=""{0}""><query source=""ecommerce.manufacturer.selectManufacturersForExport"" excludecolumn=""ManufacturerDisplayName"" dataformat=""dataset""/></manufacturers>", Version);
        public static string COM_EXCHANGETABLE_XML = string.Format(@"<exchangetable version=""{0}""><query source=""ecommerce.exchangetable.selectExchangeTablesForExport"" excludecolumn=""ExchangeTableDisplayName"" dataformat=""dataset""/></exchangetable>", Version);
        /// <summary>
        /// Single-query layout that excludes CustomerFirstName, like the addresses descriptor that
        /// follows excludes AddressPersonalName.
        /// </summary>
        public static string COM_CUSTOMERS_XML = string.Format(@"<customers version=""{0}""><query source=""ecommerce.customer.selectCustomersForExport"" excludecolumn=""CustomerFirstName"" dataformat=""dataset""/></customers>", Version);
        public static string COM_ADDRESSES_XML = string.Format(@"<addresses version=""{0}""><query source=""ecommerce.address.selectAddressesForExport"" excludecolumn=""AddressPersonalName"" dataformat=""dataset""/></addresses>", Version);
        public static string COM_SUPPLIERS_XML = string.Format(@"<suppliers version=""{0}""><query source=""ecommerce.supplier.selectSuppliersForExport"" excludecolumn=""SupplierDisplayName"" dataformat=""dataset""/></suppliers>", Version);
        public static string COM_SKUS_XML = string.Format(@"<skus version=""{0}""><query source=""ecommerce.sku.selectSkusForExport"" excludecolumn=""SKUName"" dataformat=""dataset""/></skus>", Version);
        /// <summary>
        /// No excludecolumn; the query carries only dataformat, as does COM_ORDERITEMS_XML.
        /// </summary>
        public static string COM_ORDERS_XML = string.Format(@"<orders version=""{0}""><query source=""ecommerce.order.selectOrdersForExport"" dataformat=""dataset""/></orders>", Version);
        /// <summary>
        /// Three sections: taxclasses, taxclasscountries and taxclassskus. The taxclassskus source
        /// uses the ecommerce.taxclass prefix rather than a prefix of its own.
        /// </summary>
        public static string COM_TAXCLASSES_XML = string.Format(@"<taxclassinfo version=""{0}""><taxclasses><query source=""ecommerce.taxclass.selectTaxClassesForExport"" excludecolumn=""TaxClassDisplayName"" dataformat=""dataset""/></taxclasses><taxclasscountries><query source=""ecommerce.taxclasscountry.selectTaxClassCountriesForExport"" dataformat=""dataset""/></taxclasscountries><taxclassskus><query source=""ecommerce.taxclass.selectTaxClassSkusForExport"" dataformat=""dataset""/></taxclassskus></taxclassinfo>", Version);
        public static string COM_DISCOUNTCOUPONS_XML = string.Format(@"<discountcouponinfo version=""{0}""><discountcoupon><query source=""ecommerce.discountcoupon.selectDiscountCouponsForExport"" excludecolumn=""DiscountCouponDisplayName"" dataformat=""dataset""/></discountcoupon><discountcouponskus><query source=""ecommerce.discountcoupon.selectDiscountCouponSkusForExport"" dataformat=""dataset""/></discountcouponskus></discountcouponinfo>", Version);
        public static string COM_ORDERITEMS_XML = string.Format(@"<orderitems version=""{0}""><query source=""ecommerce.orderitem.selectOrderItemsForExport"" dataformat=""dataset""/></orderitems>", Version);
        /// <summary>
        /// Two sections, shoppingcarts and shoppingcartskus, both sourced from
        /// ecommerce.shoppingcart, and neither has an excludecolumn.
        /// </summary>
        public static string COM_SHOPPINGCARTS_XML = string.Format(@"<shoppingcartinfo version=""{0}""><shoppingcarts><query source=""ecommerce.shoppingcart.selectShoppingCartsForExport"" dataformat=""dataset""/></shoppingcarts><shoppingcartskus><query source=""ecommerce.shoppingcart.selectShoppingCartSkusForExport"" dataformat=""dataset""/></shoppingcartskus></shoppingcartinfo>", Version);
        /// <summary>
        /// Last descriptor, with two sections. Like the other relation-style queries (user roles,
        /// forum roles, tax class SKUs), its queries carry no excludecolumn, only dataformat.
        /// </summary>
        public static string COM_USERRELATIONS_XML = string.Format(@"<userrelations version=""{0}""><orderstatususer><query source=""ecommerce.orderstatus.selectOrderStatusUsersForExport"" dataformat=""dataset""/></orderstatususer><departmentusers><query source=""ecommerce.department.selectDepartmentUsersForExport"" dataformat=""dataset""/></departmentusers></userrelations>", Version);

        #endregion
    }
}
