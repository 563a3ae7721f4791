namespace CMS.TranslationServices.TranslationsComDocumentService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", ConfigurationName="TranslationsComDocumentService.DocumentService2PortType")]
    public interface DocumentService2PortType {
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:submitDocumentWithTextResource", ReplyAction="urn:submitDocumentWithTextResourceResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        submitDocumentWithTextResourceResponse submitDocumentWithTextResource(submitDocumentWithTextResourceRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:cancelDocument", ReplyAction="urn:cancelDocumentResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        cancelDocumentResponse cancelDocument(cancelDocumentRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:submitDocumentWithBinaryResource", ReplyAction="urn:submitDocumentWithBinaryResourceResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        submitDocumentWithBinaryResourceResponse submitDocumentWithBinaryResource(submitDocumentWithBinaryResourceRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findByTicket", ReplyAction="urn:findByTicketResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findByTicketResponse findByTicket(findByTicketRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:search", ReplyAction="urn:searchResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        searchResponse search(searchRequest request);
    }
}
