namespace CMS.TranslationServices.TranslationsComDocumentService {
    using Document = CMS.TranslationServices.TranslationsComSubmissionService.Document;
    using DocumentTicket = CMS.TranslationServices.TranslationsComTargetService.DocumentTicket;
    using LanguageDirection = CMS.TranslationServices.TranslationsComProjectService.LanguageDirection;
    using PagedListInfo = CMS.TranslationServices.TranslationsComTargetService.PagedListInfo;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public partial class ContentMonitorPluginInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pluginIdField;
        
        private string pluginNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string pluginId {
            get {
                return this.pluginIdField;
            }
            set {
                this.pluginIdField = value;
                this.RaisePropertyChanged("pluginId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public partial class Announcement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string announcementTextField;
        
        private Date dateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string announcementText {
            get {
                return this.announcementTextField;
            }
            set {
                this.announcementTextField = value;
                this.RaisePropertyChanged("announcementText");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public Date date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
                this.RaisePropertyChanged("date");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public partial class Project : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Announcement[] announcementsField;
        
        private ContentMonitorPluginInfo contentMonitorPluginInfoField;
        
        private LanguageDirection[] defaultLanguageDirectionsField;
        
        private WorkflowDefinition defaultTargetWorkflowDefinitionField;
        
        private string defaultTargetWorkflowDefinitionTicketField;
        
        private FileFormatProfile[] fileFormatProfilesField;
        
        private LanguageDirection[] frequentLanguageDirectionsField;
        
        private Metadata[] metadataField;
        
        private string organizationNameField;
        
        private ProjectCustomFieldConfiguration[] projectCustomFieldConfigurationField;
        
        private ProjectInfo projectInfoField;
        
        private LanguageDirection[] projectLanguageDirectionsField;
        
        private string ticketField;
        
        private WorkflowDefinition[] workflowDefinitionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("announcements", IsNullable=true, Order=0)]
        public Announcement[] announcements {
            get {
                return this.announcementsField;
            }
            set {
                this.announcementsField = value;
                this.RaisePropertyChanged("announcements");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public ContentMonitorPluginInfo contentMonitorPluginInfo {
            get {
                return this.contentMonitorPluginInfoField;
            }
            set {
                this.contentMonitorPluginInfoField = value;
                this.RaisePropertyChanged("contentMonitorPluginInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("defaultLanguageDirections", IsNullable=true, Order=2)]
        public LanguageDirection[] defaultLanguageDirections {
            get {
                return this.defaultLanguageDirectionsField;
            }
            set {
                this.defaultLanguageDirectionsField = value;
                this.RaisePropertyChanged("defaultLanguageDirections");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public WorkflowDefinition defaultTargetWorkflowDefinition {
            get {
                return this.defaultTargetWorkflowDefinitionField;
            }
            set {
                this.defaultTargetWorkflowDefinitionField = value;
                this.RaisePropertyChanged("defaultTargetWorkflowDefinition");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string defaultTargetWorkflowDefinitionTicket {
            get {
                return this.defaultTargetWorkflowDefinitionTicketField;
            }
            set {
                this.defaultTargetWorkflowDefinitionTicketField = value;
                this.RaisePropertyChanged("defaultTargetWorkflowDefinitionTicket");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fileFormatProfiles", IsNullable=true, Order=5)]
        public FileFormatProfile[] fileFormatProfiles {
            get {
                return this.fileFormatProfilesField;
            }
            set {
                this.fileFormatProfilesField = value;
                this.RaisePropertyChanged("fileFormatProfiles");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("frequentLanguageDirections", IsNullable=true, Order=6)]
        public LanguageDirection[] frequentLanguageDirections {
            get {
                return this.frequentLanguageDirectionsField;
            }
            set {
                this.frequentLanguageDirectionsField = value;
                this.RaisePropertyChanged("frequentLanguageDirections");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("metadata", IsNullable=true, Order=7)]
        public Metadata[] metadata {
            get {
                return this.metadataField;
            }
            set {
                this.metadataField = value;
                this.RaisePropertyChanged("metadata");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string organizationName {
            get {
                return this.organizationNameField;
            }
            set {
                this.organizationNameField = value;
                this.RaisePropertyChanged("organizationName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("projectCustomFieldConfiguration", IsNullable=true, Order=9)]
        public ProjectCustomFieldConfiguration[] projectCustomFieldConfiguration {
            get {
                return this.projectCustomFieldConfigurationField;
            }
            set {
                this.projectCustomFieldConfigurationField = value;
                this.RaisePropertyChanged("projectCustomFieldConfiguration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public ProjectInfo projectInfo {
            get {
                return this.projectInfoField;
            }
            set {
                this.projectInfoField = value;
                this.RaisePropertyChanged("projectInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("projectLanguageDirections", IsNullable=true, Order=11)]
        public LanguageDirection[] projectLanguageDirections {
            get {
                return this.projectLanguageDirectionsField;
            }
            set {
                this.projectLanguageDirectionsField = value;
                this.RaisePropertyChanged("projectLanguageDirections");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string ticket {
            get {
                return this.ticketField;
            }
            set {
                this.ticketField = value;
                this.RaisePropertyChanged("ticket");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("workflowDefinitions", IsNullable=true, Order=13)]
        public WorkflowDefinition[] workflowDefinitions {
            get {
                return this.workflowDefinitionsField;
            }
            set {
                this.workflowDefinitionsField = value;
                this.RaisePropertyChanged("workflowDefinitions");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public partial class NotificationPriority : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string notificationPriorityNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string notificationPriorityName {
            get {
                return this.notificationPriorityNameField;
            }
            set {
                this.notificationPriorityNameField = value;
                this.RaisePropertyChanged("notificationPriorityName");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="findByTicket", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class findByTicketRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string ticket;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public findByTicketRequest() {
        }
        
        public findByTicketRequest(string ticket, string userId) {
            this.ticket = ticket;
            this.userId = userId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="findByTicketResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class findByTicketResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public Document @return;
        
        public findByTicketResponse() {
        }
        
        public findByTicketResponse(Document @return) {
            this.@return = @return;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="submitDocumentWithTextResource", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class submitDocumentWithTextResourceRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentInfo documentInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public ResourceInfo resourceInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string data;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=3)]
        public string userId;
        
        public submitDocumentWithTextResourceRequest() {
        }
        
        public submitDocumentWithTextResourceRequest(DocumentInfo documentInfo, ResourceInfo resourceInfo, string data, string userId) {
            this.documentInfo = documentInfo;
            this.resourceInfo = resourceInfo;
            this.data = data;
            this.userId = userId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="submitDocumentWithTextResourceResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class submitDocumentWithTextResourceResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentTicket @return;
        
        public submitDocumentWithTextResourceResponse() {
        }
        
        public submitDocumentWithTextResourceResponse(DocumentTicket @return) {
            this.@return = @return;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="cancelDocument", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class cancelDocumentRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentTicket documentTicket;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public cancelDocumentRequest() {
        }
        
        public cancelDocumentRequest(DocumentTicket documentTicket, string userId) {
            this.documentTicket = documentTicket;
            this.userId = userId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="cancelDocumentResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class cancelDocumentResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string @return;
        
        public cancelDocumentResponse() {
        }
        
        public cancelDocumentResponse(string @return) {
            this.@return = @return;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="submitDocumentWithBinaryResource", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class submitDocumentWithBinaryResourceRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentInfo documentInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public ResourceInfo resourceInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public byte[] data;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=3)]
        public string userId;
        
        public submitDocumentWithBinaryResourceRequest() {
        }
        
        public submitDocumentWithBinaryResourceRequest(DocumentInfo documentInfo, ResourceInfo resourceInfo, byte[] data, string userId) {
            this.documentInfo = documentInfo;
            this.resourceInfo = resourceInfo;
            this.data = data;
            this.userId = userId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="submitDocumentWithBinaryResourceResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class submitDocumentWithBinaryResourceResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentTicket @return;
        
        public submitDocumentWithBinaryResourceResponse() {
        }
        
        public submitDocumentWithBinaryResourceResponse(DocumentTicket @return) {
            this.@return = @return;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="search", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class searchRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentSearchRequest command;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public PagedListInfo info;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public searchRequest() {
        }
        
        public searchRequest(DocumentSearchRequest command, PagedListInfo info, string userId) {
            this.command = command;
            this.info = info;
            this.userId = userId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="searchResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org")]
    public partial class searchResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentPagedList @return;
        
        public searchResponse() {
        }
        
        public searchResponse(DocumentPagedList @return) {
            this.@return = @return;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DocumentService2PortTypeClient : System.ServiceModel.ClientBase<DocumentService2PortType>, DocumentService2PortType {
        
        public DocumentService2PortTypeClient() {
        }
        
        public DocumentService2PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DocumentService2PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DocumentService2PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DocumentService2PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findByTicketResponse DocumentService2PortType.findByTicket(findByTicketRequest request) {
            return base.Channel.findByTicket(request);
        }
        
        /// <remarks/>
        public Document findByTicket(string ticket, string userId) {
            findByTicketRequest inValue = new findByTicketRequest();
            inValue.ticket = ticket;
            inValue.userId = userId;
            findByTicketResponse retVal = ((DocumentService2PortType)(this)).findByTicket(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        submitDocumentWithTextResourceResponse DocumentService2PortType.submitDocumentWithTextResource(submitDocumentWithTextResourceRequest request) {
            return base.Channel.submitDocumentWithTextResource(request);
        }
        
        /// <remarks/>
        public DocumentTicket submitDocumentWithTextResource(DocumentInfo documentInfo, ResourceInfo resourceInfo, string data, string userId) {
            submitDocumentWithTextResourceRequest inValue = new submitDocumentWithTextResourceRequest();
            inValue.documentInfo = documentInfo;
            inValue.resourceInfo = resourceInfo;
            inValue.data = data;
            inValue.userId = userId;
            submitDocumentWithTextResourceResponse retVal = ((DocumentService2PortType)(this)).submitDocumentWithTextResource(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelDocumentResponse DocumentService2PortType.cancelDocument(cancelDocumentRequest request) {
            return base.Channel.cancelDocument(request);
        }
        
        /// <remarks/>
        public string cancelDocument(DocumentTicket documentTicket, string userId) {
            cancelDocumentRequest inValue = new cancelDocumentRequest();
            inValue.documentTicket = documentTicket;
            inValue.userId = userId;
            cancelDocumentResponse retVal = ((DocumentService2PortType)(this)).cancelDocument(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        submitDocumentWithBinaryResourceResponse DocumentService2PortType.submitDocumentWithBinaryResource(submitDocumentWithBinaryResourceRequest request) {
            return base.Channel.submitDocumentWithBinaryResource(request);
        }
        
        /// <remarks/>
        public DocumentTicket submitDocumentWithBinaryResource(DocumentInfo documentInfo, ResourceInfo resourceInfo, byte[] data, string userId) {
            submitDocumentWithBinaryResourceRequest inValue = new submitDocumentWithBinaryResourceRequest();
            inValue.documentInfo = documentInfo;
            inValue.resourceInfo = resourceInfo;
            inValue.data = data;
            inValue.userId = userId;
            submitDocumentWithBinaryResourceResponse retVal = ((DocumentService2PortType)(this)).submitDocumentWithBinaryResource(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        searchResponse DocumentService2PortType.search(searchRequest request) {
            return base.Channel.search(request);
        }
        
        /// <remarks/>
        public DocumentPagedList search(DocumentSearchRequest command, PagedListInfo info, string userId) {
            searchRequest inValue = new searchRequest();
            inValue.command = command;
            inValue.info = info;
            inValue.userId = userId;
            searchResponse retVal = ((DocumentService2PortType)(this)).search(inValue);
            return retVal.@return;
        }
    }
}
