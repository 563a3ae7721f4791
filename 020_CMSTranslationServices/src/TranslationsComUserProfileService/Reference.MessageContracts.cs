namespace CMS.TranslationServices.TranslationsComUserProfileService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "findByTicketResponse", WrapperNamespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped = true)]
    public class findByTicketResponse
    {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public UserProfile @return;
        
        public findByTicketResponse() {
        }
        
        public findByTicketResponse(UserProfile @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getUserLanguages", WrapperNamespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped = true)]
    public class getUserLanguagesRequest
    {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", Order = 0)]
        public string userTicket;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", Order = 1)]
        public string userId;
        
        public getUserLanguagesRequest() {
        }
        
        public getUserLanguagesRequest(string userTicket, string userId) {
            this.userTicket = userTicket;
            this.userId = userId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getUserLanguagesResponse", WrapperNamespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped = true)]
    public class getUserLanguagesResponse
    {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable = true)]
        public Language[] @return;
        
        public getUserLanguagesResponse() {
        }
        
        public getUserLanguagesResponse(Language[] @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getCurrentUserLanguages", WrapperNamespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped = true)]
    public class getCurrentUserLanguagesRequest
    {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", Order = 0)]
        public string userId;
        
        public getCurrentUserLanguagesRequest() {
        }
        
        public getCurrentUserLanguagesRequest(string userId) {
            this.userId = userId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getCurrentUserLanguagesResponse", WrapperNamespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped = true)]
    public class getCurrentUserLanguagesResponse
    {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://impl.services2.service.ws.projectdirector.gs4tr.org", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable = true)]
        public Language[] @return;
        
        public getCurrentUserLanguagesResponse() {
        }
        
        public getCurrentUserLanguagesResponse(Language[] @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", ConfigurationName="TranslationsComUserProfileService.UserProfileService2PortType")]
    public interface UserProfileService2PortType {
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getSubmitters", ReplyAction="urn:getSubmittersResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getSubmittersResponse getSubmitters(getSubmittersRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:createUser", ReplyAction="urn:createUserResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        createUserResponse createUser(createUserRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:findByTicket", ReplyAction="urn:findByTicketResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        findByTicketResponse findByTicket(findByTicketRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getUserLanguages", ReplyAction="urn:getUserLanguagesResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getUserLanguagesResponse getUserLanguages(getUserLanguagesRequest request);
        
        /// <remarks/>
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCurrentUserLanguages", ReplyAction="urn:getCurrentUserLanguagesResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getCurrentUserLanguagesResponse getCurrentUserLanguages(getCurrentUserLanguagesRequest request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UserProfileService2PortTypeClient : System.ServiceModel.ClientBase<UserProfileService2PortType>, UserProfileService2PortType {
        
        public UserProfileService2PortTypeClient() {
        }
        
        public UserProfileService2PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserProfileService2PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserProfileService2PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserProfileService2PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSubmittersResponse TranslationsComUserProfileService.UserProfileService2PortType.getSubmitters(getSubmittersRequest request) {
            return base.Channel.getSubmitters(request);
        }
        
        public UserProfile[] getSubmitters(string projectShortCode, string userId) {
            getSubmittersRequest inValue = new getSubmittersRequest();
            inValue.projectShortCode = projectShortCode;
            inValue.userId = userId;
            getSubmittersResponse retVal = ((TranslationsComUserProfileService.UserProfileService2PortType)(this)).getSubmitters(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        createUserResponse TranslationsComUserProfileService.UserProfileService2PortType.createUser(createUserRequest request) {
            return base.Channel.createUser(request);
        }
        
        public string[] createUser(UserInfo userInfo, TiUserInfo tiUserInfo, string userId) {
            createUserRequest inValue = new createUserRequest();
            inValue.userInfo = userInfo;
            inValue.tiUserInfo = tiUserInfo;
            inValue.userId = userId;
            createUserResponse retVal = ((TranslationsComUserProfileService.UserProfileService2PortType)(this)).createUser(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findByTicketResponse TranslationsComUserProfileService.UserProfileService2PortType.findByTicket(findByTicketRequest request) {
            return base.Channel.findByTicket(request);
        }
        
        public UserProfile findByTicket(string ticket, string userId) {
            findByTicketRequest inValue = new findByTicketRequest();
            inValue.ticket = ticket;
            inValue.userId = userId;
            findByTicketResponse retVal = ((TranslationsComUserProfileService.UserProfileService2PortType)(this)).findByTicket(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUserLanguagesResponse TranslationsComUserProfileService.UserProfileService2PortType.getUserLanguages(getUserLanguagesRequest request) {
            return base.Channel.getUserLanguages(request);
        }
        
        public Language[] getUserLanguages(string userTicket, string userId) {
            getUserLanguagesRequest inValue = new getUserLanguagesRequest();
            inValue.userTicket = userTicket;
            inValue.userId = userId;
            getUserLanguagesResponse retVal = ((TranslationsComUserProfileService.UserProfileService2PortType)(this)).getUserLanguages(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCurrentUserLanguagesResponse TranslationsComUserProfileService.UserProfileService2PortType.getCurrentUserLanguages(getCurrentUserLanguagesRequest request) {
            return base.Channel.getCurrentUserLanguages(request);
        }
        
        public Language[] getCurrentUserLanguages(string userId) {
            getCurrentUserLanguagesRequest inValue = new getCurrentUserLanguagesRequest();
            inValue.userId = userId;
            getCurrentUserLanguagesResponse retVal = ((TranslationsComUserProfileService.UserProfileService2PortType)(this)).getCurrentUserLanguages(inValue);
            return retVal.@return;
        }
    }
}
