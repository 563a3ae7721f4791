#pragma warning disable 1591

namespace CMS.TranslationServices.TranslationsComSubmissionService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using DocumentInfo = CMS.TranslationServices.TranslationsComDocumentService.DocumentInfo;
    using Language = CMS.TranslationServices.TranslationsComProjectService.Language;
    using PagedListInfo = CMS.TranslationServices.TranslationsComTargetService.PagedListInfo;
    using ResourceInfo = CMS.TranslationServices.TranslationsComDocumentService.ResourceInfo;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class Document : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DocumentGroup documentGroupField;
        
        private DocumentInfo documentInfoField;
        
        private string idField;
        
        private Language sourceLanguageField;
        
        private int? sourceWordCountField;
        
        private string ticketField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public DocumentGroup documentGroup {
            get {
                return this.documentGroupField;
            }
            set {
                this.documentGroupField = value;
                this.RaisePropertyChanged("documentGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public DocumentInfo documentInfo {
            get {
                return this.documentInfoField;
            }
            set {
                this.documentInfoField = value;
                this.RaisePropertyChanged("documentInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public Language sourceLanguage {
            get {
                return this.sourceLanguageField;
            }
            set {
                this.sourceLanguageField = value;
                this.RaisePropertyChanged("sourceLanguage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public int? sourceWordCount {
            get {
                return this.sourceWordCountField;
            }
            set {
                this.sourceWordCountField = value;
                this.RaisePropertyChanged("sourceWordCount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string ticket {
            get {
                return this.ticketField;
            }
            set {
                this.ticketField = value;
                this.RaisePropertyChanged("ticket");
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
    public class NotificationPriority : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string notificationPriorityNameField;
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findByTicket", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class findByTicketRequest {
        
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findByTicketResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class findByTicketResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public Submission @return;
        
        public findByTicketResponse() {
        }
        
        public findByTicketResponse(Submission @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findCreatingSubmissionsByProjectShortCode", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class findCreatingSubmissionsByProjectShortCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string projectShortCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public findCreatingSubmissionsByProjectShortCodeRequest() {
        }
        
        public findCreatingSubmissionsByProjectShortCodeRequest(string projectShortCode, string userId) {
            this.projectShortCode = projectShortCode;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findCreatingSubmissionsByProjectShortCodeResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class findCreatingSubmissionsByProjectShortCodeResponse {
        
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public Submission[] @return;
        
        public findCreatingSubmissionsByProjectShortCodeResponse() {
        }
        
        public findCreatingSubmissionsByProjectShortCodeResponse(Submission[] @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="search", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class searchRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public SubmissionSearchRequest command;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public PagedListInfo info;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public searchRequest() {
        }
        
        public searchRequest(SubmissionSearchRequest command, PagedListInfo info, string userId) {
            this.command = command;
            this.info = info;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class searchResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public SubmissionPagedList @return;
        
        public searchResponse() {
        }
        
        public searchResponse(SubmissionPagedList @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchSubmissions", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class searchSubmissionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public SubmissionSearchRequest submissionSearchRequest;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public PagedListInfo info;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public searchSubmissionsRequest() {
        }
        
        public searchSubmissionsRequest(SubmissionSearchRequest submissionSearchRequest, PagedListInfo info, string userId) {
            this.submissionSearchRequest = submissionSearchRequest;
            this.info = info;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchSubmissionsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class searchSubmissionsResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public SubmissionSearchModelPagedList @return;
        
        public searchSubmissionsResponse() {
        }
        
        public searchSubmissionsResponse(SubmissionSearchModelPagedList @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSingleBatchSubmission", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class startSingleBatchSubmissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string submissionId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public SubmissionInfo submissionInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public startSingleBatchSubmissionRequest() {
        }
        
        public startSingleBatchSubmissionRequest(string submissionId, SubmissionInfo submissionInfo, string userId) {
            this.submissionId = submissionId;
            this.submissionInfo = submissionInfo;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSingleBatchSubmissionResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class startSingleBatchSubmissionResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string @return;
        
        public startSingleBatchSubmissionResponse() {
        }
        
        public startSingleBatchSubmissionResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSubmission", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class startSubmissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string submissionId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public SubmissionInfo submissionInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public startSubmissionRequest() {
        }
        
        public startSubmissionRequest(string submissionId, SubmissionInfo submissionInfo, string userId) {
            this.submissionId = submissionId;
            this.submissionInfo = submissionInfo;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSubmissionResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class startSubmissionResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string @return;
        
        public startSubmissionResponse() {
        }
        
        public startSubmissionResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadReference", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class uploadReferenceRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string submissionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public ResourceInfo resourceInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public byte[] data;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=3)]
        public string userId;
        
        public uploadReferenceRequest() {
        }
        
        public uploadReferenceRequest(string submissionId, ResourceInfo resourceInfo, byte[] data, string userId) {
            this.submissionId = submissionId;
            this.resourceInfo = resourceInfo;
            this.data = data;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadReferenceResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class uploadReferenceResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string @return;
        
        public uploadReferenceResponse() {
        }
        
        public uploadReferenceResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SubmissionService2PortTypeClient : System.ServiceModel.ClientBase<SubmissionService2PortType>, SubmissionService2PortType {
        
        public SubmissionService2PortTypeClient() {
        }
        
        public SubmissionService2PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SubmissionService2PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SubmissionService2PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SubmissionService2PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        addSubmitterResponse SubmissionService2PortType.addSubmitter(addSubmitterRequest request) {
            return base.Channel.addSubmitter(request);
        }
        
        public string addSubmitter(string submissionTicket, string username, string userId) {
            addSubmitterRequest inValue = new addSubmitterRequest();
            inValue.submissionTicket = submissionTicket;
            inValue.username = username;
            inValue.userId = userId;
            addSubmitterResponse retVal = ((SubmissionService2PortType)(this)).addSubmitter(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        cancelSubmissionResponse SubmissionService2PortType.cancelSubmission(cancelSubmissionRequest request) {
            return base.Channel.cancelSubmission(request);
        }
        
        public string cancelSubmission(string submissionId, string userId) {
            cancelSubmissionRequest inValue = new cancelSubmissionRequest();
            inValue.submissionId = submissionId;
            inValue.userId = userId;
            cancelSubmissionResponse retVal = ((SubmissionService2PortType)(this)).cancelSubmission(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        cancelSubmissionWithCommentResponse SubmissionService2PortType.cancelSubmissionWithComment(cancelSubmissionWithCommentRequest request) {
            return base.Channel.cancelSubmissionWithComment(request);
        }
        
        public string cancelSubmissionWithComment(string submissionId, string comment, string userId) {
            cancelSubmissionWithCommentRequest inValue = new cancelSubmissionWithCommentRequest();
            inValue.submissionId = submissionId;
            inValue.comment = comment;
            inValue.userId = userId;
            cancelSubmissionWithCommentResponse retVal = ((SubmissionService2PortType)(this)).cancelSubmissionWithComment(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        findByTicketResponse SubmissionService2PortType.findByTicket(findByTicketRequest request) {
            return base.Channel.findByTicket(request);
        }
        
        public Submission findByTicket(string ticket, string userId) {
            findByTicketRequest inValue = new findByTicketRequest();
            inValue.ticket = ticket;
            inValue.userId = userId;
            findByTicketResponse retVal = ((SubmissionService2PortType)(this)).findByTicket(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        findCreatingSubmissionsByProjectShortCodeResponse SubmissionService2PortType.findCreatingSubmissionsByProjectShortCode(findCreatingSubmissionsByProjectShortCodeRequest request) {
            return base.Channel.findCreatingSubmissionsByProjectShortCode(request);
        }
        
        public Submission[] findCreatingSubmissionsByProjectShortCode(string projectShortCode, string userId) {
            findCreatingSubmissionsByProjectShortCodeRequest inValue = new findCreatingSubmissionsByProjectShortCodeRequest();
            inValue.projectShortCode = projectShortCode;
            inValue.userId = userId;
            findCreatingSubmissionsByProjectShortCodeResponse retVal = ((SubmissionService2PortType)(this)).findCreatingSubmissionsByProjectShortCode(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        searchResponse SubmissionService2PortType.search(searchRequest request) {
            return base.Channel.search(request);
        }
        
        public SubmissionPagedList search(SubmissionSearchRequest command, PagedListInfo info, string userId) {
            searchRequest inValue = new searchRequest();
            inValue.command = command;
            inValue.info = info;
            inValue.userId = userId;
            searchResponse retVal = ((SubmissionService2PortType)(this)).search(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        searchSubmissionsResponse SubmissionService2PortType.searchSubmissions(searchSubmissionsRequest request) {
            return base.Channel.searchSubmissions(request);
        }
        
        public SubmissionSearchModelPagedList searchSubmissions(SubmissionSearchRequest submissionSearchRequest, PagedListInfo info, string userId) {
            searchSubmissionsRequest inValue = new searchSubmissionsRequest();
            inValue.submissionSearchRequest = submissionSearchRequest;
            inValue.info = info;
            inValue.userId = userId;
            searchSubmissionsResponse retVal = ((SubmissionService2PortType)(this)).searchSubmissions(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        startSingleBatchSubmissionResponse SubmissionService2PortType.startSingleBatchSubmission(startSingleBatchSubmissionRequest request) {
            return base.Channel.startSingleBatchSubmission(request);
        }
        
        public string startSingleBatchSubmission(string submissionId, SubmissionInfo submissionInfo, string userId) {
            startSingleBatchSubmissionRequest inValue = new startSingleBatchSubmissionRequest();
            inValue.submissionId = submissionId;
            inValue.submissionInfo = submissionInfo;
            inValue.userId = userId;
            startSingleBatchSubmissionResponse retVal = ((SubmissionService2PortType)(this)).startSingleBatchSubmission(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        startSubmissionResponse SubmissionService2PortType.startSubmission(startSubmissionRequest request) {
            return base.Channel.startSubmission(request);
        }
        
        public string startSubmission(string submissionId, SubmissionInfo submissionInfo, string userId) {
            startSubmissionRequest inValue = new startSubmissionRequest();
            inValue.submissionId = submissionId;
            inValue.submissionInfo = submissionInfo;
            inValue.userId = userId;
            startSubmissionResponse retVal = ((SubmissionService2PortType)(this)).startSubmission(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        uploadReferenceResponse SubmissionService2PortType.uploadReference(uploadReferenceRequest request) {
            return base.Channel.uploadReference(request);
        }
        
        public string uploadReference(string submissionId, ResourceInfo resourceInfo, byte[] data, string userId) {
            uploadReferenceRequest inValue = new uploadReferenceRequest();
            inValue.submissionId = submissionId;
            inValue.resourceInfo = resourceInfo;
            inValue.data = data;
            inValue.userId = userId;
            uploadReferenceResponse retVal = ((SubmissionService2PortType)(this)).uploadReference(inValue);
            return retVal.@return;
        }
    }
}
#pragma warning restore 1591
