/*
 * Holds the XML element names used to find each kind of data inside a package's XML files. The
 * import reads a section by passing one of these names to GetDataSetFromXml, which selects the
 * first element of that name in the file. The class is abstract and holds only constants, so it
 * cannot be instantiated directly and is used through qualified names. Several values repeat under
 * different constants, so a name identifies its data only together with the file it is read from.
 */
namespace CMS.ImportExport
{
    /// <summary>
    /// Container objects for tags (for import and export XML).
    /// </summary>
    public abstract class Tags
    {
        public const string SITES_TAG = "sites";
        public const string DOMAINALIASES_TAG = "domainaliases";
        public const string SYSTEMTABLES_TAG = "systemtables";
        public const string SYSTEMTABLESQUERIES_TAG = "systemtablesqueries";
        public const string SETTINGS_KEYS_TAG = "keys";
        /// <summary>
        /// The value categories is also used by PAGETEMPLATES_CATEGORIES_TAG and
        /// WEBPART_CATEGORIES_TAG. Within one file, the first categories element would be returned
        /// for any of them.
        /// </summary>
        public const string SETTINGS_CATEGORIES_TAG = "categories";
        public const string DOCTYPES_TYPES_TAG = "types";
        public const string DOCTYPES_QUERIES_TAG = "queries";
        public const string DOCTYPES_TRANSF_TAG = "transformations";
        public const string DOCTYPES_ALLOWCHILDS_TAG = "allowedchildclasses";
        public const string USERS_TAG = "users";
        public const string MODULES_TAG = "modules";
        public const string ROLES_TAG = "roles";
        /// <summary>
        /// The value relationships is shared with RELATIONSHIPS_TAG. The value names below is
        /// shared by PERMISSION_NAMES_TAG and RELATIONSHIP_NAMES_TAG.
        /// </summary>
        public const string ROLES_RELATIONS_TAG = "relationships";
        public const string PERMISSION_NAMES_TAG = "names";
        public const string PERMISSION_MATRIXES_TAG = "matrixes";
        public const string CULTURES_TAG = "cultures";
        public const string PAGETEMPLATES_TAG = "pagetemplates";
        public const string PAGETEMPLATES_CATEGORIES_TAG = "categories";
        public const string LAYOUTS_TAG = "layouts";
        public const string DOCUMENTS_TAG = "documents";
        public const string ACLS_TAG = "acls";
        public const string ACL_ITEMS_TAG = "aclitems";
        /// <summary>
        /// The names local and global are generic, so they pick out email templates only through
        /// the file they are read from.
        /// </summary>
        public const string EMAILTEPLATES_LOCAL_TAG = "local";
        public const string EMAILTEPLATES_GLOBAL_TAG = "global";
        public const string WORKFLOW_SCOPES_TAG = "workflowscopes";
        public const string WORKFLOWS_TAG = "workflows";
        public const string WORKFLOW_STEPS_TAG = "workflowsteps";
        public const string WORKFLOW_STEP_ROLES_TAG = "workflowsteproles";
        public const string WORKFLOW_HISTORIES_TAG = "workflowhistories";
        public const string VERSION_HISTORIES_TAG = "versionhistories";
        /// <summary>
        /// The names histories and relations are generic, and relations is reused by
        /// NEWSLETTER_RELATIONS_TAG.
        /// </summary>
        public const string ATTACHMENTHISTORIES_TAG = "histories";
        public const string ATTACHMENTHISTORY_RELATIONS_TAG = "relations";
        public const string WEBPARTS_TAG = "webparts";
        public const string WEBPART_CATEGORIES_TAG = "categories";
        public const string WEBPART_CONTAINERS_TAG = "containers";
        public const string FORMUSERCONTROLS_TAG = "formusercontrols";
        public const string CSSSTYLESHEETS_TAG = "cssstylesheets";
        public const string UICULTURES_TAG = "uicultures";
        public const string TRANSLATIONSTRINGS_TAG = "translationstrings";
        public const string ATTACHMENTS_TAG = "attachments";
        public const string INLINECONTROLS_TAG = "inlinecontrols";
        public const string RELATIONSHIP_NAMES_TAG = "names";
        public const string RELATIONSHIPS_TAG = "relationships";
        public const string BIZFORMS_DATA_TAG = "data";
        public const string BIZFORMS_TAG = "bizforms";
        public const string NEWSLETTERS_TAG = "newsletters";
        public const string NEWSLETTERS_EMAILTEMPLATES_TAG = "emailtemplates";
        public const string NEWSLETTERS_ISSUES_TAG = "issues";
        public const string NEWSLETTER_SUBSCRIBERS_TAG = "subscribers";
        public const string NEWSLETTER_RELATIONS_TAG = "relations";
        public const string LICENSEKEYS_TAG = "licensekeys";
        public const string SCHEDULED_TASKS_TAG = "scheduledtasks";
        public const string FORUM_GROUPS_TAG = "forumgroups";
        public const string FORUM_FORUMS_TAG = "forumforums";
        public const string FORUM_POSTS_TAG = "forumposts";
        public const string FORUM_ROLES_TAG = "forumroles";
        public const string FORUM_SUBSCRIPTIONS_TAG = "forumsubscriptions";
        public const string COUNTRIES_TAG = "countries";
        public const string STATES_TAG = "states";
        public const string STAGING_SERVERS_TAG = "stagingservers";
        public const string WEBFARM_SERVERS_TAG = "webfarmservers";
        // E-commerce
        public const string COM_SHIPPINGOPTIONS_TAG = "shippingoptions";
        public const string COM_PAYMENTOPTIONS_TAG = "paymentoptions";
        public const string COM_INTERNALSTATUS_TAG = "internalstatus";
        public const string COM_PUBLICSTATUS_TAG = "publicstatus";
        public const string COM_ORDERSTATUS_TAG = "orderstatus";
        public const string COM_ORDERSTATUSUSERS_TAG = "orderstatususer";
        /// <summary>
        /// Several e-commerce values are singular although the constant names are plural; for
        /// example, COM_CURRENCIES_TAG is currency. Element names are matched exactly, so packages
        /// must use these spellings.
        /// </summary>
        public const string COM_CURRENCIES_TAG = "currency";
        public const string COM_CURRENCYEXRATES_TAG = "currencyexrate";
        public const string COM_DEPARTMENTS_TAG = "departments";
        public const string COM_DEPARTMENTUSERS_TAG = "departmentusers";
        public const string COM_MANUFACTURERS_TAG = "manufacturers";
        public const string COM_CUSTOMERS_TAG = "customers";
        public const string COM_ADDRESSES_TAG = "addresses";
        public const string COM_SKUS_TAG = "skus";
        public const string COM_ORDERS_TAG = "orders";
        public const string COM_TAXCLASSES_TAG = "taxclasses";
        public const string COM_TAXCLASSCOUNTRIES_TAG = "taxclasscountries";
        public const string COM_TAXCLASSSKUS_TAG = "taxclassskus";
        public const string COM_DISCOUNTCOUPON_TAG = "discountcoupon";
        public const string COM_DISCOUNTCOUPONSKUS_TAG = "discountcouponskus";
        public const string COM_SHOPPINGCARTS_TAG = "shoppingcarts";
        public const string COM_SHOPPINGCARTSKUS_TAG = "shoppingcartskus";
        public const string COM_SUPPLIERS_TAG = "suppliers";
        public const string COM_ORDERITEMS_TAG = "orderitems";
        public const string COM_EXTABLE_TAG = "exchangetable";
    }
}
