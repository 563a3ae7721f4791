namespace CMS.TranslationServices.TranslationsComProjectService
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    using Project = CMS.TranslationServices.TranslationsComDocumentService.Project;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public partial class Language : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string localeField;
        
        private string valueField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true)]
        public string locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
                this.RaisePropertyChanged("locale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public partial class LanguageDirection : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Language sourceLanguageField;
        
        private Language targetLanguageField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true)]
        public Language sourceLanguage {
            get {
                return this.sourceLanguageField;
            }
            set {
                this.sourceLanguageField = value;
                this.RaisePropertyChanged("sourceLanguage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true)]
        public Language targetLanguage {
            get {
                return this.targetLanguageField;
            }
            set {
                this.targetLanguageField = value;
                this.RaisePropertyChanged("targetLanguage");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public partial class ContentMonitorPluginInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pluginIdField;
        
        private string pluginNameField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true)]
        public string pluginId {
            get {
                return this.pluginIdField;
            }
            set {
                this.pluginIdField = value;
                this.RaisePropertyChanged("pluginId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true)]
        public string pluginName {
            get {
                return this.pluginNameField;
            }
            set {
                this.pluginNameField = value;
                this.RaisePropertyChanged("pluginName");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findByTicket", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class findByTicketRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string ticket;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public findByTicketRequest() {
        }
        
        public findByTicketRequest(string ticket, string userId) {
            this.ticket = ticket;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findByTicketResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class findByTicketResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public Project @return;
        
        public findByTicketResponse() {
        }
        
        public findByTicketResponse(Project @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findProjectByName", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class findProjectByNameRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string projectName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public findProjectByNameRequest() {
        }
        
        public findProjectByNameRequest(string projectName, string userId) {
            this.projectName = projectName;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findProjectByNameResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class findProjectByNameResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public Project @return;
        
        public findProjectByNameResponse() {
        }
        
        public findProjectByNameResponse(Project @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findProjectByShortCode", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class findProjectByShortCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string projectShortCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public findProjectByShortCodeRequest() {
        }
        
        public findProjectByShortCodeRequest(string projectShortCode, string userId) {
            this.projectShortCode = projectShortCode;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findProjectByShortCodeResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class findProjectByShortCodeResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public Project @return;
        
        public findProjectByShortCodeResponse() {
        }
        
        public findProjectByShortCodeResponse(Project @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserProjects", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class getUserProjectsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public bool isSubProjectIncluded;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public getUserProjectsRequest() {
        }
        
        public getUserProjectsRequest(bool isSubProjectIncluded, string userId) {
            this.isSubProjectIncluded = isSubProjectIncluded;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserProjectsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class getUserProjectsResponse {
        
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public Project[] @return;
        
        public getUserProjectsResponse() {
        }
        
        public getUserProjectsResponse(Project[] @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ProjectService2PortTypeClient : System.ServiceModel.ClientBase<ProjectService2PortType>, ProjectService2PortType {
        
        public ProjectService2PortTypeClient() {
        }
        
        public ProjectService2PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProjectService2PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectService2PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectService2PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findByTicketResponse ProjectService2PortType.findByTicket(findByTicketRequest request) {
            return base.Channel.findByTicket(request);
        }
        
        public Project findByTicket(string ticket, string userId) {
            findByTicketRequest inValue = new findByTicketRequest();
            inValue.ticket = ticket;
            inValue.userId = userId;
            findByTicketResponse retVal = ((ProjectService2PortType)(this)).findByTicket(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findProjectByNameResponse ProjectService2PortType.findProjectByName(findProjectByNameRequest request) {
            return base.Channel.findProjectByName(request);
        }
        
        public Project findProjectByName(string projectName, string userId) {
            findProjectByNameRequest inValue = new findProjectByNameRequest();
            inValue.projectName = projectName;
            inValue.userId = userId;
            findProjectByNameResponse retVal = ((ProjectService2PortType)(this)).findProjectByName(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findProjectByShortCodeResponse ProjectService2PortType.findProjectByShortCode(findProjectByShortCodeRequest request) {
            return base.Channel.findProjectByShortCode(request);
        }
        
        public Project findProjectByShortCode(string projectShortCode, string userId) {
            findProjectByShortCodeRequest inValue = new findProjectByShortCodeRequest();
            inValue.projectShortCode = projectShortCode;
            inValue.userId = userId;
            findProjectByShortCodeResponse retVal = ((ProjectService2PortType)(this)).findProjectByShortCode(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUserProjectsResponse ProjectService2PortType.getUserProjects(getUserProjectsRequest request) {
            return base.Channel.getUserProjects(request);
        }
        
        public Project[] getUserProjects(bool isSubProjectIncluded, string userId) {
            getUserProjectsRequest inValue = new getUserProjectsRequest();
            inValue.isSubProjectIncluded = isSubProjectIncluded;
            inValue.userId = userId;
            getUserProjectsResponse retVal = ((ProjectService2PortType)(this)).getUserProjects(inValue);
            return retVal.@return;
        }
    }
}
