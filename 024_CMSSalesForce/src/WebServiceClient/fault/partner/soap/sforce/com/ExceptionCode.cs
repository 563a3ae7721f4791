namespace CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExceptionCode", Namespace="urn:fault.partner.soap.sforce.com")]
    public enum ExceptionCode {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADAPTER_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADAPTER_VALIDATION_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APEX_REST_SERVICES_DISABLED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APEX_TRIGGER_COUPLING_LIMIT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        API_CURRENTLY_DISABLED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        API_DISABLED_FOR_ORG,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ARGUMENT_OBJECT_PARSE_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASYNC_OPERATION_LOCATOR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASYNC_QUERY_UNSUPPORTED_QUERY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BAD_REQUEST,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCH_PROCESSING_HALTED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BIG_OBJECT_UNSUPPORTED_OPERATION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BILLING_ENTITIES_NO_ACCESS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANNOT_DELETE_ENTITY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANNOT_DELETE_OWNER,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANT_ADD_STANDADRD_PORTAL_USER_TO_TERRITORY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANT_ADD_STANDARD_PORTAL_USER_TO_TERRITORY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CATEGORY_NOT_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CIRCULAR_OBJECT_GRAPH,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_NOT_ACCESSIBLE_FOR_USER,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_REQUIRE_UPDATE_FOR_USER,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLONE_FIELD_INTEGRITY_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLONE_NOT_SUPPORTED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COMMERCE_ADMIN_MISCONFIGURATION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_ALREADY_AN_ASSET_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_CUSTOM_DOWNLOAD_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_AUTHENTICATION_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_FILE_DOWNLOAD_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_FILE_HAS_NO_URL_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_FILE_NOT_FOUND_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_OBJECT_TYPE_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_PAGE_NUMBER_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_PAYLOAD,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_INVALID_RENDITION_PAGE_NUMBER_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_ITEM_TYPE_NOT_FOUND_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_OBJECT_NOT_FOUND_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_OPERATION_NOT_SUPPORTED_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_SECURITY_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_TIMEOUT_EXCEPTION,
        
  /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_HUB_UNEXPECTED_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_INVALID_ARGUMENTS_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_INVALID_IMAGE_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_MAX_RENDITIONS_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_TIMEOUT_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_IMAGE_SCALING_UNKNOWN_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOM_METADATA_LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOM_SETTINGS_LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_CLIENT_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_DISABLED_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_INVALID_QUERY_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_SERVER_BUSY_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_SERVER_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_TIMEOUT_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATACLOUD_API_UNAVAILABLE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_INPUT_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_NOT_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_NO_ACCESS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_PACKAGE_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_SERVER_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATA_INTEGRATION_VENDOR_SETUP_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEPENDENCY_API_UNSUPPORTED_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DUPLICATE_ARGUMENT_VALUE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DUPLICATE_VALUE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_BATCH_SIZE_LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_TO_CASE_INVALID_ROUTING,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_TO_CASE_LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL_TO_CASE_NOT_ENABLED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENTITY_NOT_QUERYABLE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENVIRONMENT_HUB_MEMBERSHIP_CONFLICT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_ID_LIMIT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_LEAD_CONVERT_LIMIT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_FILTER_ENTITIES,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_SEMIJOIN_SUBSELECTS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_SIZE_REQUEST,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_SOBJECTS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_MAX_TYPES_LIMIT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCEEDED_QUOTA,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_AUTHENTICATION_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_CONNECTION_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_OBJECT_UNSUPPORTED_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_AUTHENTICATION_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_CONNECTION_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_DATA_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_INVALID_STATE_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL_SERVICE_UNSUPPORTED_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FEDERATED_SEARCH_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FEED_NOT_ENABLED_FOR_OBJECT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FUNCTIONALITY_NOT_ENABLED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FUNCTIONALITY_TEMPORARILY_UNAVAILABLE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GMAIL_ROUTING_CREATION_NOT_ALLOWED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IDEMPOTENCY_FEATURE_NOT_ENABLED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IDEMPOTENCY_NOT_SUPPORTED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ID_REQUIRED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ILLEGAL_QUERY_PARAMETER_VALUE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INACTIVE_OWNER_OR_USER,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INACTIVE_PORTAL,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEX_NOT_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSERT_UPDATE_DELETE_NOT_ALLOWED_DURING_MAINTENANCE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSTALL_KEY_INVALID,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSTALL_KEY_REQUIRED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSUFFICIENT_ACCESS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INSUFFICIENT_ACCESS_APEX_METADATA_DEPLOY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INTERNAL_CANVAS_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INTERNAL_SERVER_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_ASSIGNMENT_RULE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_AUTH_HEADER,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_BATCH_REQUEST,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_BATCH_SIZE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_CLIENT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_CROSS_REFERENCE_KEY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_DATE_FORMAT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_FIELD,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_FILTER_LANGUAGE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_FILTER_VALUE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_IDEMPOTENCY_KEY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_ID_FIELD,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_INPUT_COMBINATION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_LOCALE_LANGUAGE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_LOCATOR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_LOGIN,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_MULTIPART_REQUEST,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_NEW_PASSWORD,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_OLD_PASSWORD,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_OPERATION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_OPERATION_WITH_EXPIRED_PASSWORD,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_PACKAGE_VERSION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_PAGING_OPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_FILTER_OPERATOR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_KEY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_LOCATOR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_SCOPE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_QUERY_VALUE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_REPLICATION_DATE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SEARCH,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SEARCH_SCOPE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SESSION_ID,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SOAP_HEADER,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SORT_OPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SSO_GATEWAY_URL,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_TYPE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_TYPE_FOR_OPERATION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JIGSAW_ACTION_DISABLED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JIGSAW_IMPORT_LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JIGSAW_REQUEST_NOT_SUPPORTED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JSON_PARSER_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_HAS_BEEN_DESTROYED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LICENSING_DATA_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LICENSING_UNKNOWN_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_CHALLENGE_ISSUED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_CHALLENGE_PENDING,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_DURING_RESTRICTED_DOMAIN,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_DURING_RESTRICTED_TIME,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN_MUST_USE_SECURITY_TOKEN,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MALFORMED_ID,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MALFORMED_QUERY,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MALFORMED_SEARCH,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MISMATCHING_VERSIONS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MISSING_ARGUMENT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MISSING_RECORD,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MODIFIED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MULTIPLE_RECORDS_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MUTUAL_AUTHENTICATION_FAILED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOT_ACCEPTABLE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOT_MODIFIED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_ACTIVE_DUPLICATE_RULE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_RECIPIENTS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_SOFTPHONE_LAYOUT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NUMBER_OUTSIDE_VALID_RANGE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OCR_INVALID_REQUEST,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OPERATION_TOO_LARGE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORDER_MANAGEMENT_ACTION_NOT_ALLOWED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_IN_MAINTENANCE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_IS_DOT_ORG,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_IS_SIGNING_UP,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_LOCKED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORG_NOT_OWNED_BY_INSTANCE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PASSWORD_LOCKOUT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PAYLOAD_ITEM_MAP_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PORTAL_NO_ACCESS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        POST_BODY_PARSE_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PRODUCT_NOT_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QAT_HETEROGENOUS_CONTEXT_IDS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QAT_INVALID_CONTEXT_ID,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QAT_INVALID_QUICK_ACTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QUERY_TIMEOUT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QUERY_TOO_COMPLICATED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REALTIME_PROCESSING_TIME_EXCEEDED_LIMIT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RECORD_NOT_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REPORT_EXPORT_LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REQUEST_LIMIT_EXCEEDED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REQUEST_RUNNING_TOO_LONG,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVER_UNAVAILABLE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICE_DESK_NOT_ENABLED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOCIALCRM_FEEDSERVICE_API_CLIENT_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOCIALCRM_FEEDSERVICE_API_SERVER_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOCIALCRM_FEEDSERVICE_API_UNAVAILABLE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SPECIFICATION_GENERATION_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSO_SERVICE_DOWN,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SST_ADMIN_FILE_DOWNLOAD_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATE_TRANSITION_NOT_ALLOWED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_APEX_REQUESTS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_JOBS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_RECIPIENTS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_RECORDS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TRIAL_EXPIRED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_APEX_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_END_A_SESSION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_FAIL_CLOSE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_METERING_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_NO_ACCESS,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_RUNTIME_ERROR,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TXN_SECURITY_TWO_FA_REQUIRED,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNABLE_TO_LOCK_ROW,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN_ATTACHMENT_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN_EXCEPTION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN_ORG_SETTING,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_API_VERSION,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_ATTACHMENT_ENCODING,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_CLIENT,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_MEDIA_TYPE,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VERSION_NOT_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WEBSTORE_NOT_FOUND,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XML_PARSER_ERROR,
    }
}
