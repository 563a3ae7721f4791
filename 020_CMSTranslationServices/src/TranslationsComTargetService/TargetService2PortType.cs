namespace CMS.TranslationServices.TranslationsComTargetService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", ConfigurationName="TranslationsComTargetService.TargetService2PortType")]
    public interface TargetService2PortType {
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findByTicket", ReplyAction="urn:findByTicketResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findByTicketResponse findByTicket(findByTicketRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:cancelTarget", ReplyAction="urn:cancelTargetResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        cancelTargetResponse cancelTarget(cancelTargetRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:cancelTargetByDocumentId", ReplyAction="urn:cancelTargetByDocumentIdResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        cancelTargetByDocumentIdResponse cancelTargetByDocumentId(cancelTargetByDocumentIdRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompletedTargetsBySubmissions", ReplyAction="urn:getCompletedTargetsBySubmissionsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getCompletedTargetsBySubmissionsResponse getCompletedTargetsBySubmissions(getCompletedTargetsBySubmissionsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompletedTargetsByProjects", ReplyAction="urn:getCompletedTargetsByProjectsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getCompletedTargetsByProjectsResponse getCompletedTargetsByProjects(getCompletedTargetsByProjectsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:downloadTargetResource", ReplyAction="urn:downloadTargetResourceResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        downloadTargetResourceResponse downloadTargetResource(downloadTargetResourceRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:sendDownloadConfirmation", ReplyAction="urn:sendDownloadConfirmationResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        sendDownloadConfirmationResponse sendDownloadConfirmation(sendDownloadConfirmationRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompletedTargetsByDocuments", ReplyAction="urn:getCompletedTargetsByDocumentsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getCompletedTargetsByDocumentsResponse getCompletedTargetsByDocuments(getCompletedTargetsByDocumentsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:search", ReplyAction="urn:searchResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        searchResponse search(searchRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:browseTargetsByDocuments", ReplyAction="urn:browseTargetsByDocumentsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        browseTargetsByDocumentsResponse browseTargetsByDocuments(browseTargetsByDocumentsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCanceledTargetsByDocuments", ReplyAction="urn:getCanceledTargetsByDocumentsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getCanceledTargetsByDocumentsResponse getCanceledTargetsByDocuments(getCanceledTargetsByDocumentsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCanceledTargetsByProjects", ReplyAction="urn:getCanceledTargetsByProjectsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getCanceledTargetsByProjectsResponse getCanceledTargetsByProjects(getCanceledTargetsByProjectsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCanceledTargetsBySubmissions", ReplyAction="urn:getCanceledTargetsBySubmissionsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getCanceledTargetsBySubmissionsResponse getCanceledTargetsBySubmissions(getCanceledTargetsBySubmissionsRequest request);
    }
}
