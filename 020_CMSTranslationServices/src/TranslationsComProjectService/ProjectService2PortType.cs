namespace CMS.TranslationServices.TranslationsComProjectService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", ConfigurationName="TranslationsComProjectService.ProjectService2PortType")]
    public interface ProjectService2PortType {
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findByTicket", ReplyAction="urn:findByTicketResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findByTicketResponse findByTicket(findByTicketRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findProjectByName", ReplyAction="urn:findProjectByNameResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findProjectByNameResponse findProjectByName(findProjectByNameRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findProjectByShortCode", ReplyAction="urn:findProjectByShortCodeResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findProjectByShortCodeResponse findProjectByShortCode(findProjectByShortCodeRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getUserProjectsRequest", ReplyAction="urn:getUserProjectsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getUserProjectsResponse getUserProjects(getUserProjectsRequest request);
    }
}
