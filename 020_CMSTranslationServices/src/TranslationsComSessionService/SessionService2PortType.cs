namespace CMS.TranslationServices.TranslationsComSessionService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", ConfigurationName="TranslationsComSessionService.SessionService2PortType")]
    public interface SessionService2PortType {
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:logout", ReplyAction="urn:logoutResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        logoutResponse logout(logoutRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:login", ReplyAction="urn:loginResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        loginResponse login(loginRequest request);
    }
}
