namespace CMS.TranslationServices.TranslationsComSubmissionService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", ConfigurationName="TranslationsComSubmissionService.SubmissionService2PortType")]
    public interface SubmissionService2PortType {
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:addSubmitter", ReplyAction="urn:addSubmitterResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        addSubmitterResponse addSubmitter(addSubmitterRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:cancelSubmission", ReplyAction="urn:cancelSubmissionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        cancelSubmissionResponse cancelSubmission(cancelSubmissionRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:cancelSubmissionWithComment", ReplyAction="urn:cancelSubmissionWithCommentResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        cancelSubmissionWithCommentResponse cancelSubmissionWithComment(cancelSubmissionWithCommentRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findByTicket", ReplyAction="urn:findByTicketResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findByTicketResponse findByTicket(findByTicketRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findCreatingSubmissionsByProjectShortCode", ReplyAction="urn:findCreatingSubmissionsByProjectShortCodeResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findCreatingSubmissionsByProjectShortCodeResponse findCreatingSubmissionsByProjectShortCode(findCreatingSubmissionsByProjectShortCodeRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:search", ReplyAction="urn:searchResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        searchResponse search(searchRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:searchSubmissions", ReplyAction="urn:searchSubmissionsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        searchSubmissionsResponse searchSubmissions(searchSubmissionsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:startSingleBatchSubmission", ReplyAction="urn:startSingleBatchSubmissionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        startSingleBatchSubmissionResponse startSingleBatchSubmission(startSingleBatchSubmissionRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:startSubmission", ReplyAction="urn:startSubmissionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        startSubmissionResponse startSubmission(startSubmissionRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:uploadReferenceRequest", ReplyAction="urn:uploadReferenceResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        uploadReferenceResponse uploadReference(uploadReferenceRequest request);
    }
}
