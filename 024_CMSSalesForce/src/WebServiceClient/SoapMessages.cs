using System.ServiceModel;

#pragma warning disable 1591

namespace CMS.SalesForce.WebServiceClient
{
    // The message contracts of the Soap operations. Only describeSObject and getUserInfo, which
    // SalesForceClient calls, carry their header and body; the others are empty.

    [MessageContract(WrapperName = "describeSObject", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
    public partial class describeSObjectRequest
    {
        /// <summary>
        /// MessageHeader puts this value in the SOAP Header, outside the describeSObject wrapper in
        /// the body. It is a field of this request object, not channel state, so every new request
        /// must have it set before the call. Because it is a header, body Order does not apply to
        /// it.
        /// </summary>
        [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;

        /// <summary>
        /// The only body member: the object type name to describe, written as an element inside the
        /// describeSObject wrapper. It sits at Order 0, so any body member added later needs a
        /// higher Order to keep this element first.
        /// </summary>
        [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
        public string sObjectType;
    }

    [MessageContract(WrapperName = "describeSObjectResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
    public partial class describeSObjectResponse
    {
        /// <summary>
        /// Read from the result element inside the describeSObjectResponse wrapper and deserialized
        /// into a DescribeSObjectResult. The response declares no header members, so a header that
        /// comes back is not bound to any field here.
        /// </summary>
        [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
        public DescribeSObjectResult result;
    }

    [MessageContract(WrapperName = "getUserInfo", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
    public partial class getUserInfoRequest
    {
        /// <summary>
        /// The session header is this request's only member. The body therefore holds just an empty
        /// getUserInfo wrapper, because IsWrapped is true and there is no body member. As with
        /// describeSObject, the header must be set on each new request object.
        /// </summary>
        [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
        public SessionHeader SessionHeader;
    }

    [MessageContract(WrapperName = "getUserInfoResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
    public partial class getUserInfoResponse
    {
        /// <summary>
        /// Single body member, taken from the result element inside the getUserInfoResponse wrapper
        /// and deserialized into a GetUserInfoResult.
        /// </summary>
        [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
        public GetUserInfoResult result;
    }

    [MessageContract(WrapperName = "login", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class loginRequest { }
    [MessageContract(WrapperName = "loginResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class loginResponse { }
    [MessageContract(WrapperName = "describeSObjects", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSObjectsRequest { }
    [MessageContract(WrapperName = "describeSObjectsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSObjectsResponse { }
    [MessageContract(WrapperName = "describeGlobal", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeGlobalRequest { }
    [MessageContract(WrapperName = "describeGlobalResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeGlobalResponse { }
    [MessageContract(WrapperName = "describeDataCategoryGroups", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeDataCategoryGroupsRequest { }
    [MessageContract(WrapperName = "describeDataCategoryGroupsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeDataCategoryGroupsResponse { }
    [MessageContract(WrapperName = "describeDataCategoryGroupStructures", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeDataCategoryGroupStructuresRequest { }
    [MessageContract(WrapperName = "describeDataCategoryGroupStructuresResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeDataCategoryGroupStructuresResponse { }
    [MessageContract(WrapperName = "describeDataCategoryMappings", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeDataCategoryMappingsRequest { }
    [MessageContract(WrapperName = "describeDataCategoryMappingsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeDataCategoryMappingsResponse { }
    [MessageContract(WrapperName = "describeKnowledgeSettings", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeKnowledgeSettingsRequest { }
    [MessageContract(WrapperName = "describeKnowledgeSettingsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeKnowledgeSettingsResponse { }
    [MessageContract(WrapperName = "describeAppMenu", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeAppMenuRequest { }
    [MessageContract(WrapperName = "describeAppMenuResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeAppMenuResponse { }
    [MessageContract(WrapperName = "describeGlobalTheme", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeGlobalThemeRequest { }
    [MessageContract(WrapperName = "describeGlobalThemeResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeGlobalThemeResponse { }
    [MessageContract(WrapperName = "describeTheme", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeThemeRequest { }
    [MessageContract(WrapperName = "describeThemeResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeThemeResponse { }
    [MessageContract(WrapperName = "describeLayout", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeLayoutRequest { }
    [MessageContract(WrapperName = "describeLayoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeLayoutResponse { }
    [MessageContract(WrapperName = "describeSoftphoneLayout", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSoftphoneLayoutRequest { }
    [MessageContract(WrapperName = "describeSoftphoneLayoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSoftphoneLayoutResponse { }
    [MessageContract(WrapperName = "describeSearchLayouts", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSearchLayoutsRequest { }
    [MessageContract(WrapperName = "describeSearchLayoutsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSearchLayoutsResponse { }
    [MessageContract(WrapperName = "describeSearchableEntities", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSearchableEntitiesRequest { }
    [MessageContract(WrapperName = "describeSearchableEntitiesResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSearchableEntitiesResponse { }
    [MessageContract(WrapperName = "describeSearchScopeOrder", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSearchScopeOrderRequest { }
    [MessageContract(WrapperName = "describeSearchScopeOrderResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSearchScopeOrderResponse { }
    [MessageContract(WrapperName = "describeCompactLayouts", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeCompactLayoutsRequest { }
    [MessageContract(WrapperName = "describeCompactLayoutsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeCompactLayoutsResponse { }
    [MessageContract(WrapperName = "describePathAssistants", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describePathAssistantsRequest { }
    [MessageContract(WrapperName = "describePathAssistantsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describePathAssistantsResponse { }
    [MessageContract(WrapperName = "describeApprovalLayout", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeApprovalLayoutRequest { }
    [MessageContract(WrapperName = "describeApprovalLayoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeApprovalLayoutResponse { }
    [MessageContract(WrapperName = "describeSoqlListViews", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSoqlListViewsRequest { }
    [MessageContract(WrapperName = "describeSoqlListViewsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSoqlListViewsResponse { }
    [MessageContract(WrapperName = "executeListView", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class executeListViewRequest1 { }
    [MessageContract(WrapperName = "executeListViewResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class executeListViewResponse { }
    [MessageContract(WrapperName = "describeSObjectListViews", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSObjectListViewsRequest { }
    [MessageContract(WrapperName = "describeSObjectListViewsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeSObjectListViewsResponse { }
    [MessageContract(WrapperName = "describeTabs", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeTabsRequest { }
    [MessageContract(WrapperName = "describeTabsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeTabsResponse { }
    [MessageContract(WrapperName = "describeAllTabs", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeAllTabsRequest { }
    [MessageContract(WrapperName = "describeAllTabsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeAllTabsResponse { }
    [MessageContract(WrapperName = "describePrimaryCompactLayouts", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describePrimaryCompactLayoutsRequest { }
    [MessageContract(WrapperName = "describePrimaryCompactLayoutsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describePrimaryCompactLayoutsResponse { }
    [MessageContract(WrapperName = "create", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class createRequest { }
    [MessageContract(WrapperName = "createResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class createResponse { }
    [MessageContract(WrapperName = "update", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class updateRequest { }
    [MessageContract(WrapperName = "updateResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class updateResponse { }
    [MessageContract(WrapperName = "upsert", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class upsertRequest { }
    [MessageContract(WrapperName = "upsertResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class upsertResponse { }
    [MessageContract(WrapperName = "merge", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class mergeRequest1 { }
    [MessageContract(WrapperName = "mergeResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class mergeResponse { }
    [MessageContract(WrapperName = "delete", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class deleteRequest { }
    [MessageContract(WrapperName = "deleteResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class deleteResponse { }
    [MessageContract(WrapperName = "undelete", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class undeleteRequest { }
    [MessageContract(WrapperName = "undeleteResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class undeleteResponse { }
    [MessageContract(WrapperName = "emptyRecycleBin", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class emptyRecycleBinRequest { }
    [MessageContract(WrapperName = "emptyRecycleBinResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class emptyRecycleBinResponse { }
    [MessageContract(WrapperName = "retrieve", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class retrieveRequest { }
    [MessageContract(WrapperName = "retrieveResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class retrieveResponse { }
    [MessageContract(WrapperName = "process", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class processRequest1 { }
    [MessageContract(WrapperName = "processResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class processResponse { }
    [MessageContract(WrapperName = "convertLead", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class convertLeadRequest { }
    [MessageContract(WrapperName = "convertLeadResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class convertLeadResponse { }
    [MessageContract(WrapperName = "logout", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class logoutRequest { }
    [MessageContract(WrapperName = "logoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class logoutResponse { }
    [MessageContract(WrapperName = "invalidateSessions", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class invalidateSessionsRequest { }
    [MessageContract(WrapperName = "invalidateSessionsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class invalidateSessionsResponse { }
    [MessageContract(WrapperName = "getDeleted", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class getDeletedRequest { }
    [MessageContract(WrapperName = "getDeletedResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class getDeletedResponse { }
    [MessageContract(WrapperName = "getUpdated", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class getUpdatedRequest { }
    [MessageContract(WrapperName = "getUpdatedResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class getUpdatedResponse { }
    [MessageContract(WrapperName = "query", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class queryRequest { }
    [MessageContract(WrapperName = "queryResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class queryResponse { }
    [MessageContract(WrapperName = "queryAll", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class queryAllRequest { }
    [MessageContract(WrapperName = "queryAllResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class queryAllResponse { }
    [MessageContract(WrapperName = "queryMore", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class queryMoreRequest { }
    [MessageContract(WrapperName = "queryMoreResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class queryMoreResponse { }
    [MessageContract(WrapperName = "search", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class searchRequest { }
    [MessageContract(WrapperName = "searchResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class searchResponse { }
    [MessageContract(WrapperName = "getServerTimestamp", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class getServerTimestampRequest { }
    [MessageContract(WrapperName = "getServerTimestampResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class getServerTimestampResponse { }
    [MessageContract(WrapperName = "setPassword", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class setPasswordRequest { }
    [MessageContract(WrapperName = "setPasswordResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class setPasswordResponse { }
    [MessageContract(WrapperName = "changeOwnPassword", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class changeOwnPasswordRequest { }
    [MessageContract(WrapperName = "changeOwnPasswordResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class changeOwnPasswordResponse { }
    [MessageContract(WrapperName = "resetPassword", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class resetPasswordRequest { }
    [MessageContract(WrapperName = "resetPasswordResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class resetPasswordResponse { }
    [MessageContract(WrapperName = "deleteByExample", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class deleteByExampleRequest { }
    [MessageContract(WrapperName = "deleteByExampleResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class deleteByExampleResponse { }
    [MessageContract(WrapperName = "sendEmailMessage", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class sendEmailMessageRequest { }
    [MessageContract(WrapperName = "sendEmailMessageResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class sendEmailMessageResponse { }
    [MessageContract(WrapperName = "sendEmail", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class sendEmailRequest { }
    [MessageContract(WrapperName = "sendEmailResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class sendEmailResponse { }
    [MessageContract(WrapperName = "renderEmailTemplate", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class renderEmailTemplateRequest1 { }
    [MessageContract(WrapperName = "renderEmailTemplateResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class renderEmailTemplateResponse { }
    [MessageContract(WrapperName = "renderStoredEmailTemplate", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class renderStoredEmailTemplateRequest1 { }
    [MessageContract(WrapperName = "renderStoredEmailTemplateResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class renderStoredEmailTemplateResponse { }
    [MessageContract(WrapperName = "performQuickActions", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class performQuickActionsRequest { }
    [MessageContract(WrapperName = "performQuickActionsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class performQuickActionsResponse { }
    [MessageContract(WrapperName = "describeQuickActions", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeQuickActionsRequest { }
    [MessageContract(WrapperName = "describeQuickActionsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeQuickActionsResponse { }
    [MessageContract(WrapperName = "describeQuickActionsForRecordType", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeQuickActionsForRecordTypeRequest { }
    [MessageContract(WrapperName = "describeQuickActionsForRecordTypeResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeQuickActionsForRecordTypeResponse { }
    [MessageContract(WrapperName = "describeAvailableQuickActions", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeAvailableQuickActionsRequest { }
    [MessageContract(WrapperName = "describeAvailableQuickActionsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeAvailableQuickActionsResponse { }
    [MessageContract(WrapperName = "retrieveQuickActionTemplates", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class retrieveQuickActionTemplatesRequest { }
    [MessageContract(WrapperName = "retrieveQuickActionTemplatesResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class retrieveQuickActionTemplatesResponse { }
    [MessageContract(WrapperName = "retrieveMassQuickActionTemplates", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class retrieveMassQuickActionTemplatesRequest { }
    [MessageContract(WrapperName = "retrieveMassQuickActionTemplatesResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class retrieveMassQuickActionTemplatesResponse { }
    [MessageContract(WrapperName = "describeVisualForce", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeVisualForceRequest { }
    [MessageContract(WrapperName = "describeVisualForceResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeVisualForceResponse { }
    [MessageContract(WrapperName = "findDuplicates", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class findDuplicatesRequest { }
    [MessageContract(WrapperName = "findDuplicatesResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class findDuplicatesResponse { }
    [MessageContract(WrapperName = "findDuplicatesByIds", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class findDuplicatesByIdsRequest { }
    [MessageContract(WrapperName = "findDuplicatesByIdsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class findDuplicatesByIdsResponse { }
    [MessageContract(WrapperName = "describeNouns", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeNounsRequest { }
    [MessageContract(WrapperName = "describeNounsResponse", WrapperNamespace = "urn:partner.soap.sforce.com")] public partial class describeNounsResponse { }
}

#pragma warning restore 1591
