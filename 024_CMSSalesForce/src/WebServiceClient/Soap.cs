namespace CMS.SalesForce.WebServiceClient {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:partner.soap.sforce.com", ConfigurationName="WebServiceClient.Soap")]
    public interface Soap {
        
        // CODEGEN: Generating message contract since the operation login is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.LoginFault), Action="", Name="LoginFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.loginResponse login(CMS.SalesForce.WebServiceClient.loginRequest request);
        
        // CODEGEN: Generating message contract since the operation login is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.loginResponse> loginAsync(CMS.SalesForce.WebServiceClient.loginRequest request);

        // CODEGEN: Generating message contract since the operation describeSObject is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSObjectResponse describeSObject(CMS.SalesForce.WebServiceClient.describeSObjectRequest request);

        // CODEGEN: Generating message contract since the operation describeSObject is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSObjectResponse> describeSObjectAsync(CMS.SalesForce.WebServiceClient.describeSObjectRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSObjects is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSObjectsResponse describeSObjects(CMS.SalesForce.WebServiceClient.describeSObjectsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSObjects is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSObjectsResponse> describeSObjectsAsync(CMS.SalesForce.WebServiceClient.describeSObjectsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeGlobal is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeGlobalResponse describeGlobal(CMS.SalesForce.WebServiceClient.describeGlobalRequest request);
        
        // CODEGEN: Generating message contract since the operation describeGlobal is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeGlobalResponse> describeGlobalAsync(CMS.SalesForce.WebServiceClient.describeGlobalRequest request);

        // CODEGEN: Generating message contract since the operation describeDataCategoryGroups is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeDataCategoryGroupsResponse describeDataCategoryGroups(CMS.SalesForce.WebServiceClient.describeDataCategoryGroupsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeDataCategoryGroups is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeDataCategoryGroupsResponse> describeDataCategoryGroupsAsync(CMS.SalesForce.WebServiceClient.describeDataCategoryGroupsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeDataCategoryGroupStructures is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeDataCategoryGroupStructuresResponse describeDataCategoryGroupStructures(CMS.SalesForce.WebServiceClient.describeDataCategoryGroupStructuresRequest request);
        
        // CODEGEN: Generating message contract since the operation describeDataCategoryGroupStructures is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeDataCategoryGroupStructuresResponse> describeDataCategoryGroupStructuresAsync(CMS.SalesForce.WebServiceClient.describeDataCategoryGroupStructuresRequest request);
        
        // CODEGEN: Generating message contract since the operation describeDataCategoryMappings is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeDataCategoryMappingsResponse describeDataCategoryMappings(CMS.SalesForce.WebServiceClient.describeDataCategoryMappingsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeDataCategoryMappings is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeDataCategoryMappingsResponse> describeDataCategoryMappingsAsync(CMS.SalesForce.WebServiceClient.describeDataCategoryMappingsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeKnowledgeSettings is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeKnowledgeSettingsResponse describeKnowledgeSettings(CMS.SalesForce.WebServiceClient.describeKnowledgeSettingsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeKnowledgeSettings is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeKnowledgeSettingsResponse> describeKnowledgeSettingsAsync(CMS.SalesForce.WebServiceClient.describeKnowledgeSettingsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeAppMenu is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeAppMenuResponse describeAppMenu(CMS.SalesForce.WebServiceClient.describeAppMenuRequest request);
        
        // CODEGEN: Generating message contract since the operation describeAppMenu is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeAppMenuResponse> describeAppMenuAsync(CMS.SalesForce.WebServiceClient.describeAppMenuRequest request);
        
        // CODEGEN: Generating message contract since the operation describeGlobalTheme is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeGlobalThemeResponse describeGlobalTheme(CMS.SalesForce.WebServiceClient.describeGlobalThemeRequest request);
        
        // CODEGEN: Generating message contract since the operation describeGlobalTheme is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeGlobalThemeResponse> describeGlobalThemeAsync(CMS.SalesForce.WebServiceClient.describeGlobalThemeRequest request);
        
        // CODEGEN: Generating message contract since the operation describeTheme is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeThemeResponse describeTheme(CMS.SalesForce.WebServiceClient.describeThemeRequest request);
        
        // CODEGEN: Generating message contract since the operation describeTheme is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeThemeResponse> describeThemeAsync(CMS.SalesForce.WebServiceClient.describeThemeRequest request);

        // CODEGEN: Generating message contract since the operation describeLayout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeLayoutResponse describeLayout(CMS.SalesForce.WebServiceClient.describeLayoutRequest request);
        
        // CODEGEN: Generating message contract since the operation describeLayout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeLayoutResponse> describeLayoutAsync(CMS.SalesForce.WebServiceClient.describeLayoutRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSoftphoneLayout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSoftphoneLayoutResponse describeSoftphoneLayout(CMS.SalesForce.WebServiceClient.describeSoftphoneLayoutRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSoftphoneLayout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSoftphoneLayoutResponse> describeSoftphoneLayoutAsync(CMS.SalesForce.WebServiceClient.describeSoftphoneLayoutRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSearchLayouts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSearchLayoutsResponse describeSearchLayouts(CMS.SalesForce.WebServiceClient.describeSearchLayoutsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSearchLayouts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSearchLayoutsResponse> describeSearchLayoutsAsync(CMS.SalesForce.WebServiceClient.describeSearchLayoutsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSearchableEntities is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSearchableEntitiesResponse describeSearchableEntities(CMS.SalesForce.WebServiceClient.describeSearchableEntitiesRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSearchableEntities is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSearchableEntitiesResponse> describeSearchableEntitiesAsync(CMS.SalesForce.WebServiceClient.describeSearchableEntitiesRequest request);

        // CODEGEN: Generating message contract since the operation describeSearchScopeOrder is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSearchScopeOrderResponse describeSearchScopeOrder(CMS.SalesForce.WebServiceClient.describeSearchScopeOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSearchScopeOrder is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSearchScopeOrderResponse> describeSearchScopeOrderAsync(CMS.SalesForce.WebServiceClient.describeSearchScopeOrderRequest request);

        // CODEGEN: Generating message contract since the operation describeCompactLayouts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeCompactLayoutsResponse describeCompactLayouts(CMS.SalesForce.WebServiceClient.describeCompactLayoutsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeCompactLayouts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeCompactLayoutsResponse> describeCompactLayoutsAsync(CMS.SalesForce.WebServiceClient.describeCompactLayoutsRequest request);

        // CODEGEN: Generating message contract since the operation describePathAssistants is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describePathAssistantsResponse describePathAssistants(CMS.SalesForce.WebServiceClient.describePathAssistantsRequest request);
        
        // CODEGEN: Generating message contract since the operation describePathAssistants is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describePathAssistantsResponse> describePathAssistantsAsync(CMS.SalesForce.WebServiceClient.describePathAssistantsRequest request);

        // CODEGEN: Generating message contract since the operation describeApprovalLayout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeApprovalLayoutResponse describeApprovalLayout(CMS.SalesForce.WebServiceClient.describeApprovalLayoutRequest request);
        
        // CODEGEN: Generating message contract since the operation describeApprovalLayout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeApprovalLayoutResponse> describeApprovalLayoutAsync(CMS.SalesForce.WebServiceClient.describeApprovalLayoutRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSoqlListViews is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSoqlListViewsResponse describeSoqlListViews(CMS.SalesForce.WebServiceClient.describeSoqlListViewsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSoqlListViews is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSoqlListViewsResponse> describeSoqlListViewsAsync(CMS.SalesForce.WebServiceClient.describeSoqlListViewsRequest request);
        
        // CODEGEN: Generating message contract since the operation executeListView is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.executeListViewResponse executeListView(CMS.SalesForce.WebServiceClient.executeListViewRequest1 request);
        
        // CODEGEN: Generating message contract since the operation executeListView is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.executeListViewResponse> executeListViewAsync(CMS.SalesForce.WebServiceClient.executeListViewRequest1 request);
        
        // CODEGEN: Generating message contract since the operation describeSObjectListViews is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeSObjectListViewsResponse describeSObjectListViews(CMS.SalesForce.WebServiceClient.describeSObjectListViewsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeSObjectListViews is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeSObjectListViewsResponse> describeSObjectListViewsAsync(CMS.SalesForce.WebServiceClient.describeSObjectListViewsRequest request);

        // CODEGEN: Generating message contract since the operation describeTabs is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeTabsResponse describeTabs(CMS.SalesForce.WebServiceClient.describeTabsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeTabs is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeTabsResponse> describeTabsAsync(CMS.SalesForce.WebServiceClient.describeTabsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeAllTabs is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeAllTabsResponse describeAllTabs(CMS.SalesForce.WebServiceClient.describeAllTabsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeAllTabs is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeAllTabsResponse> describeAllTabsAsync(CMS.SalesForce.WebServiceClient.describeAllTabsRequest request);

        // CODEGEN: Generating message contract since the operation describePrimaryCompactLayouts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describePrimaryCompactLayoutsResponse describePrimaryCompactLayouts(CMS.SalesForce.WebServiceClient.describePrimaryCompactLayoutsRequest request);
        
        // CODEGEN: Generating message contract since the operation describePrimaryCompactLayouts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describePrimaryCompactLayoutsResponse> describePrimaryCompactLayoutsAsync(CMS.SalesForce.WebServiceClient.describePrimaryCompactLayoutsRequest request);
        
        // CODEGEN: Generating message contract since the operation create is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.createResponse create(CMS.SalesForce.WebServiceClient.createRequest request);
        
        // CODEGEN: Generating message contract since the operation create is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.createResponse> createAsync(CMS.SalesForce.WebServiceClient.createRequest request);

        // CODEGEN: Generating message contract since the operation update is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.updateResponse update(CMS.SalesForce.WebServiceClient.updateRequest request);
        
        // CODEGEN: Generating message contract since the operation update is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.updateResponse> updateAsync(CMS.SalesForce.WebServiceClient.updateRequest request);
        
        // CODEGEN: Generating message contract since the operation upsert is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.upsertResponse upsert(CMS.SalesForce.WebServiceClient.upsertRequest request);
        
        // CODEGEN: Generating message contract since the operation upsert is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.upsertResponse> upsertAsync(CMS.SalesForce.WebServiceClient.upsertRequest request);
        
        // CODEGEN: Generating message contract since the operation merge is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.mergeResponse merge(CMS.SalesForce.WebServiceClient.mergeRequest1 request);
        
        // CODEGEN: Generating message contract since the operation merge is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.mergeResponse> mergeAsync(CMS.SalesForce.WebServiceClient.mergeRequest1 request);
        
        // CODEGEN: Generating message contract since the operation delete is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.deleteResponse delete(CMS.SalesForce.WebServiceClient.deleteRequest request);
        
        // CODEGEN: Generating message contract since the operation delete is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.deleteResponse> deleteAsync(CMS.SalesForce.WebServiceClient.deleteRequest request);

        // CODEGEN: Generating message contract since the operation undelete is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.undeleteResponse undelete(CMS.SalesForce.WebServiceClient.undeleteRequest request);
        
        // CODEGEN: Generating message contract since the operation undelete is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.undeleteResponse> undeleteAsync(CMS.SalesForce.WebServiceClient.undeleteRequest request);

        // CODEGEN: Generating message contract since the operation emptyRecycleBin is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.emptyRecycleBinResponse emptyRecycleBin(CMS.SalesForce.WebServiceClient.emptyRecycleBinRequest request);
        
        // CODEGEN: Generating message contract since the operation emptyRecycleBin is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.emptyRecycleBinResponse> emptyRecycleBinAsync(CMS.SalesForce.WebServiceClient.emptyRecycleBinRequest request);

        // CODEGEN: Generating message contract since the operation retrieve is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.retrieveResponse retrieve(CMS.SalesForce.WebServiceClient.retrieveRequest request);
        
        // CODEGEN: Generating message contract since the operation retrieve is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.retrieveResponse> retrieveAsync(CMS.SalesForce.WebServiceClient.retrieveRequest request);

        // CODEGEN: Generating message contract since the operation process is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.processResponse process(CMS.SalesForce.WebServiceClient.processRequest1 request);
        
        // CODEGEN: Generating message contract since the operation process is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.processResponse> processAsync(CMS.SalesForce.WebServiceClient.processRequest1 request);

        // CODEGEN: Generating message contract since the operation convertLead is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.convertLeadResponse convertLead(CMS.SalesForce.WebServiceClient.convertLeadRequest request);
        
        // CODEGEN: Generating message contract since the operation convertLead is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.convertLeadResponse> convertLeadAsync(CMS.SalesForce.WebServiceClient.convertLeadRequest request);

        // CODEGEN: Generating message contract since the operation logout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.logoutResponse logout(CMS.SalesForce.WebServiceClient.logoutRequest request);
        
        // CODEGEN: Generating message contract since the operation logout is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.logoutResponse> logoutAsync(CMS.SalesForce.WebServiceClient.logoutRequest request);

        // CODEGEN: Generating message contract since the operation invalidateSessions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.invalidateSessionsResponse invalidateSessions(CMS.SalesForce.WebServiceClient.invalidateSessionsRequest request);
        
        // CODEGEN: Generating message contract since the operation invalidateSessions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.invalidateSessionsResponse> invalidateSessionsAsync(CMS.SalesForce.WebServiceClient.invalidateSessionsRequest request);
        
        // CODEGEN: Generating message contract since the operation getDeleted is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.getDeletedResponse getDeleted(CMS.SalesForce.WebServiceClient.getDeletedRequest request);
        
        // CODEGEN: Generating message contract since the operation getDeleted is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.getDeletedResponse> getDeletedAsync(CMS.SalesForce.WebServiceClient.getDeletedRequest request);

        // CODEGEN: Generating message contract since the operation getUpdated is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.getUpdatedResponse getUpdated(CMS.SalesForce.WebServiceClient.getUpdatedRequest request);
        
        // CODEGEN: Generating message contract since the operation getUpdated is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.getUpdatedResponse> getUpdatedAsync(CMS.SalesForce.WebServiceClient.getUpdatedRequest request);

        // CODEGEN: Generating message contract since the operation query is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidQueryLocatorFault), Action="", Name="InvalidQueryLocatorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.queryResponse query(CMS.SalesForce.WebServiceClient.queryRequest request);
        
        // CODEGEN: Generating message contract since the operation query is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.queryResponse> queryAsync(CMS.SalesForce.WebServiceClient.queryRequest request);

        // CODEGEN: Generating message contract since the operation queryAll is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidQueryLocatorFault), Action="", Name="InvalidQueryLocatorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.queryAllResponse queryAll(CMS.SalesForce.WebServiceClient.queryAllRequest request);
        
        // CODEGEN: Generating message contract since the operation queryAll is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.queryAllResponse> queryAllAsync(CMS.SalesForce.WebServiceClient.queryAllRequest request);

        // CODEGEN: Generating message contract since the operation queryMore is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidQueryLocatorFault), Action="", Name="InvalidQueryLocatorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.queryMoreResponse queryMore(CMS.SalesForce.WebServiceClient.queryMoreRequest request);
        
        // CODEGEN: Generating message contract since the operation queryMore is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.queryMoreResponse> queryMoreAsync(CMS.SalesForce.WebServiceClient.queryMoreRequest request);

        // CODEGEN: Generating message contract since the operation search is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.MalformedSearchFault), Action="", Name="MalformedSearchFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.searchResponse search(CMS.SalesForce.WebServiceClient.searchRequest request);
        
        // CODEGEN: Generating message contract since the operation search is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.searchResponse> searchAsync(CMS.SalesForce.WebServiceClient.searchRequest request);

        // CODEGEN: Generating message contract since the operation getServerTimestamp is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.getServerTimestampResponse getServerTimestamp(CMS.SalesForce.WebServiceClient.getServerTimestampRequest request);
        
        // CODEGEN: Generating message contract since the operation getServerTimestamp is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.getServerTimestampResponse> getServerTimestampAsync(CMS.SalesForce.WebServiceClient.getServerTimestampRequest request);
        
        // CODEGEN: Generating message contract since the operation setPassword is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidNewPasswordFault), Action="", Name="InvalidNewPasswordFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.setPasswordResponse setPassword(CMS.SalesForce.WebServiceClient.setPasswordRequest request);
        
        // CODEGEN: Generating message contract since the operation setPassword is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.setPasswordResponse> setPasswordAsync(CMS.SalesForce.WebServiceClient.setPasswordRequest request);

        // CODEGEN: Generating message contract since the operation changeOwnPassword is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidNewPasswordFault), Action="", Name="InvalidNewPasswordFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidOldPasswordFault), Action="", Name="InvalidOldPasswordFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.changeOwnPasswordResponse changeOwnPassword(CMS.SalesForce.WebServiceClient.changeOwnPasswordRequest request);
        
        // CODEGEN: Generating message contract since the operation changeOwnPassword is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.changeOwnPasswordResponse> changeOwnPasswordAsync(CMS.SalesForce.WebServiceClient.changeOwnPasswordRequest request);

        // CODEGEN: Generating message contract since the operation resetPassword is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.resetPasswordResponse resetPassword(CMS.SalesForce.WebServiceClient.resetPasswordRequest request);
        
        // CODEGEN: Generating message contract since the operation resetPassword is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.resetPasswordResponse> resetPasswordAsync(CMS.SalesForce.WebServiceClient.resetPasswordRequest request);

        // CODEGEN: Generating message contract since the operation getUserInfo is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.getUserInfoResponse getUserInfo(CMS.SalesForce.WebServiceClient.getUserInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation getUserInfo is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.getUserInfoResponse> getUserInfoAsync(CMS.SalesForce.WebServiceClient.getUserInfoRequest request);

        // CODEGEN: Generating message contract since the operation deleteByExample is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.deleteByExampleResponse deleteByExample(CMS.SalesForce.WebServiceClient.deleteByExampleRequest request);
        
        // CODEGEN: Generating message contract since the operation deleteByExample is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.deleteByExampleResponse> deleteByExampleAsync(CMS.SalesForce.WebServiceClient.deleteByExampleRequest request);

        // CODEGEN: Generating message contract since the operation sendEmailMessage is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.sendEmailMessageResponse sendEmailMessage(CMS.SalesForce.WebServiceClient.sendEmailMessageRequest request);
        
        // CODEGEN: Generating message contract since the operation sendEmailMessage is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.sendEmailMessageResponse> sendEmailMessageAsync(CMS.SalesForce.WebServiceClient.sendEmailMessageRequest request);

        // CODEGEN: Generating message contract since the operation sendEmail is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.sendEmailResponse sendEmail(CMS.SalesForce.WebServiceClient.sendEmailRequest request);
        
        // CODEGEN: Generating message contract since the operation sendEmail is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.sendEmailResponse> sendEmailAsync(CMS.SalesForce.WebServiceClient.sendEmailRequest request);
        
        // CODEGEN: Generating message contract since the operation renderEmailTemplate is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.renderEmailTemplateResponse renderEmailTemplate(CMS.SalesForce.WebServiceClient.renderEmailTemplateRequest1 request);
        
        // CODEGEN: Generating message contract since the operation renderEmailTemplate is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.renderEmailTemplateResponse> renderEmailTemplateAsync(CMS.SalesForce.WebServiceClient.renderEmailTemplateRequest1 request);
        
        // CODEGEN: Generating message contract since the operation renderStoredEmailTemplate is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.renderStoredEmailTemplateResponse renderStoredEmailTemplate(CMS.SalesForce.WebServiceClient.renderStoredEmailTemplateRequest1 request);
        
        // CODEGEN: Generating message contract since the operation renderStoredEmailTemplate is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.renderStoredEmailTemplateResponse> renderStoredEmailTemplateAsync(CMS.SalesForce.WebServiceClient.renderStoredEmailTemplateRequest1 request);

        // CODEGEN: Generating message contract since the operation performQuickActions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.performQuickActionsResponse performQuickActions(CMS.SalesForce.WebServiceClient.performQuickActionsRequest request);
        
        // CODEGEN: Generating message contract since the operation performQuickActions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.performQuickActionsResponse> performQuickActionsAsync(CMS.SalesForce.WebServiceClient.performQuickActionsRequest request);

        // CODEGEN: Generating message contract since the operation describeQuickActions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeQuickActionsResponse describeQuickActions(CMS.SalesForce.WebServiceClient.describeQuickActionsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeQuickActions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeQuickActionsResponse> describeQuickActionsAsync(CMS.SalesForce.WebServiceClient.describeQuickActionsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeQuickActionsForRecordType is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeQuickActionsForRecordTypeResponse describeQuickActionsForRecordType(CMS.SalesForce.WebServiceClient.describeQuickActionsForRecordTypeRequest request);
        
        // CODEGEN: Generating message contract since the operation describeQuickActionsForRecordType is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeQuickActionsForRecordTypeResponse> describeQuickActionsForRecordTypeAsync(CMS.SalesForce.WebServiceClient.describeQuickActionsForRecordTypeRequest request);
        
        // CODEGEN: Generating message contract since the operation describeAvailableQuickActions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeAvailableQuickActionsResponse describeAvailableQuickActions(CMS.SalesForce.WebServiceClient.describeAvailableQuickActionsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeAvailableQuickActions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeAvailableQuickActionsResponse> describeAvailableQuickActionsAsync(CMS.SalesForce.WebServiceClient.describeAvailableQuickActionsRequest request);
        
        // CODEGEN: Generating message contract since the operation retrieveQuickActionTemplates is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.retrieveQuickActionTemplatesResponse retrieveQuickActionTemplates(CMS.SalesForce.WebServiceClient.retrieveQuickActionTemplatesRequest request);
        
        // CODEGEN: Generating message contract since the operation retrieveQuickActionTemplates is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.retrieveQuickActionTemplatesResponse> retrieveQuickActionTemplatesAsync(CMS.SalesForce.WebServiceClient.retrieveQuickActionTemplatesRequest request);
        
        // CODEGEN: Generating message contract since the operation retrieveMassQuickActionTemplates is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.retrieveMassQuickActionTemplatesResponse retrieveMassQuickActionTemplates(CMS.SalesForce.WebServiceClient.retrieveMassQuickActionTemplatesRequest request);
        
        // CODEGEN: Generating message contract since the operation retrieveMassQuickActionTemplates is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.retrieveMassQuickActionTemplatesResponse> retrieveMassQuickActionTemplatesAsync(CMS.SalesForce.WebServiceClient.retrieveMassQuickActionTemplatesRequest request);

        // CODEGEN: Generating message contract since the operation describeVisualForce is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeVisualForceResponse describeVisualForce(CMS.SalesForce.WebServiceClient.describeVisualForceRequest request);
        
        // CODEGEN: Generating message contract since the operation describeVisualForce is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeVisualForceResponse> describeVisualForceAsync(CMS.SalesForce.WebServiceClient.describeVisualForceRequest request);

        // CODEGEN: Generating message contract since the operation findDuplicates is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.findDuplicatesResponse findDuplicates(CMS.SalesForce.WebServiceClient.findDuplicatesRequest request);
        
        // CODEGEN: Generating message contract since the operation findDuplicates is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.findDuplicatesResponse> findDuplicatesAsync(CMS.SalesForce.WebServiceClient.findDuplicatesRequest request);

        // CODEGEN: Generating message contract since the operation findDuplicatesByIds is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.FaultContractAttribute(typeof(CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.findDuplicatesByIdsResponse findDuplicatesByIds(CMS.SalesForce.WebServiceClient.findDuplicatesByIdsRequest request);
        
        // CODEGEN: Generating message contract since the operation findDuplicatesByIds is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.findDuplicatesByIdsResponse> findDuplicatesByIdsAsync(CMS.SalesForce.WebServiceClient.findDuplicatesByIdsRequest request);

        // CODEGEN: Generating message contract since the operation describeNouns is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
        CMS.SalesForce.WebServiceClient.describeNounsResponse describeNouns(CMS.SalesForce.WebServiceClient.describeNounsRequest request);
        
        // CODEGEN: Generating message contract since the operation describeNouns is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<CMS.SalesForce.WebServiceClient.describeNounsResponse> describeNounsAsync(CMS.SalesForce.WebServiceClient.describeNounsRequest request);
    }
}
