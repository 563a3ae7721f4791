#pragma warning disable 1591

namespace CMS.TranslationServices.TranslationsComTargetService {
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompletedTargetsByDocuments", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCompletedTargetsByDocumentsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("documentTickets")]
        public string[] documentTickets;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public int maxResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public getCompletedTargetsByDocumentsRequest() {
        }
        
        public getCompletedTargetsByDocumentsRequest(string[] documentTickets, int maxResults, string userId) {
            this.documentTickets = documentTickets;
            this.maxResults = maxResults;
            this.userId = userId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompletedTargetsByDocumentsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCompletedTargetsByDocumentsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public CMS.TranslationServices.TranslationsComTargetService.Target[] @return;
        
        public getCompletedTargetsByDocumentsResponse() {
        }
        
        public getCompletedTargetsByDocumentsResponse(CMS.TranslationServices.TranslationsComTargetService.Target[] @return) {
            this.@return = @return;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="search", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class searchRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public CMS.TranslationServices.TranslationsComTargetService.TargetSearchRequest command;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public CMS.TranslationServices.TranslationsComTargetService.PagedListInfo info;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public searchRequest() {
        }
        
        public searchRequest(CMS.TranslationServices.TranslationsComTargetService.TargetSearchRequest command, CMS.TranslationServices.TranslationsComTargetService.PagedListInfo info, string userId) {
            this.command = command;
            this.info = info;
            this.userId = userId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class searchResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CMS.TranslationServices.TranslationsComTargetService.TargetPagedList @return;
        
        public searchResponse() {
        }
        
        public searchResponse(CMS.TranslationServices.TranslationsComTargetService.TargetPagedList @return) {
            this.@return = @return;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="browseTargetsByDocuments", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class browseTargetsByDocumentsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("documentTickets")]
        public string[] documentTickets;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public CMS.TranslationServices.TranslationsComTargetService.PagedListInfo info;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public browseTargetsByDocumentsRequest() {
        }
        
        public browseTargetsByDocumentsRequest(string[] documentTickets, CMS.TranslationServices.TranslationsComTargetService.PagedListInfo info, string userId) {
            this.documentTickets = documentTickets;
            this.info = info;
            this.userId = userId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="browseTargetsByDocumentsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class browseTargetsByDocumentsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public CMS.TranslationServices.TranslationsComTargetService.Target[] @return;
        
        public browseTargetsByDocumentsResponse() {
        }
        
        public browseTargetsByDocumentsResponse(CMS.TranslationServices.TranslationsComTargetService.Target[] @return) {
            this.@return = @return;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCanceledTargetsByDocuments", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCanceledTargetsByDocumentsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("documentTickets")]
        public string[] documentTickets;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public int maxResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public getCanceledTargetsByDocumentsRequest() {
        }
        
        public getCanceledTargetsByDocumentsRequest(string[] documentTickets, int maxResults, string userId) {
            this.documentTickets = documentTickets;
            this.maxResults = maxResults;
            this.userId = userId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCanceledTargetsByDocumentsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCanceledTargetsByDocumentsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public CMS.TranslationServices.TranslationsComTargetService.Target[] @return;
        
        public getCanceledTargetsByDocumentsResponse() {
        }
        
        public getCanceledTargetsByDocumentsResponse(CMS.TranslationServices.TranslationsComTargetService.Target[] @return) {
            this.@return = @return;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCanceledTargetsByProjects", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCanceledTargetsByProjectsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("projectTickets")]
        public string[] projectTickets;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public int maxResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public getCanceledTargetsByProjectsRequest() {
        }
        
        public getCanceledTargetsByProjectsRequest(string[] projectTickets, int maxResults, string userId) {
            this.projectTickets = projectTickets;
            this.maxResults = maxResults;
            this.userId = userId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCanceledTargetsByProjectsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCanceledTargetsByProjectsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public CMS.TranslationServices.TranslationsComTargetService.Target[] @return;
        
        public getCanceledTargetsByProjectsResponse() {
        }
        
        public getCanceledTargetsByProjectsResponse(CMS.TranslationServices.TranslationsComTargetService.Target[] @return) {
            this.@return = @return;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCanceledTargetsBySubmissions", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCanceledTargetsBySubmissionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("submissionTickets")]
        public string[] submissionTickets;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public int maxResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public getCanceledTargetsBySubmissionsRequest() {
        }
        
        public getCanceledTargetsBySubmissionsRequest(string[] submissionTickets, int maxResults, string userId) {
            this.submissionTickets = submissionTickets;
            this.maxResults = maxResults;
            this.userId = userId;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCanceledTargetsBySubmissionsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class getCanceledTargetsBySubmissionsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public CMS.TranslationServices.TranslationsComTargetService.Target[] @return;
        
        public getCanceledTargetsBySubmissionsResponse() {
        }
        
        public getCanceledTargetsBySubmissionsResponse(CMS.TranslationServices.TranslationsComTargetService.Target[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TargetService2PortTypeClient : System.ServiceModel.ClientBase<CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType>, CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType {
        
        public TargetService2PortTypeClient() {
        }
        
        public TargetService2PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TargetService2PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TargetService2PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TargetService2PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.findByTicketResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.findByTicket(CMS.TranslationServices.TranslationsComTargetService.findByTicketRequest request) {
            return base.Channel.findByTicket(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target findByTicket(string ticket, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.findByTicketRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.findByTicketRequest();
            inValue.ticket = ticket;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.findByTicketResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).findByTicket(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.cancelTargetResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.cancelTarget(CMS.TranslationServices.TranslationsComTargetService.cancelTargetRequest request) {
            return base.Channel.cancelTarget(request);
        }
        
        public string cancelTarget(string targetId, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.cancelTargetRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.cancelTargetRequest();
            inValue.targetId = targetId;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.cancelTargetResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).cancelTarget(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.cancelTargetByDocumentIdResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.cancelTargetByDocumentId(CMS.TranslationServices.TranslationsComTargetService.cancelTargetByDocumentIdRequest request) {
            return base.Channel.cancelTargetByDocumentId(request);
        }
        
        public string cancelTargetByDocumentId(CMS.TranslationServices.TranslationsComTargetService.DocumentTicket documentId, string targetLocale, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.cancelTargetByDocumentIdRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.cancelTargetByDocumentIdRequest();
            inValue.documentId = documentId;
            inValue.targetLocale = targetLocale;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.cancelTargetByDocumentIdResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).cancelTargetByDocumentId(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsBySubmissionsResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.getCompletedTargetsBySubmissions(CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsBySubmissionsRequest request) {
            return base.Channel.getCompletedTargetsBySubmissions(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target[] getCompletedTargetsBySubmissions(string[] submissionTickets, int maxResults, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsBySubmissionsRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsBySubmissionsRequest();
            inValue.submissionTickets = submissionTickets;
            inValue.maxResults = maxResults;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsBySubmissionsResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).getCompletedTargetsBySubmissions(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByProjectsResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.getCompletedTargetsByProjects(CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByProjectsRequest request) {
            return base.Channel.getCompletedTargetsByProjects(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target[] getCompletedTargetsByProjects(string[] projectTickets, int maxResults, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByProjectsRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByProjectsRequest();
            inValue.projectTickets = projectTickets;
            inValue.maxResults = maxResults;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByProjectsResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).getCompletedTargetsByProjects(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.downloadTargetResourceResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.downloadTargetResource(CMS.TranslationServices.TranslationsComTargetService.downloadTargetResourceRequest request) {
            return base.Channel.downloadTargetResource(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.RepositoryItem downloadTargetResource(string targetId, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.downloadTargetResourceRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.downloadTargetResourceRequest();
            inValue.targetId = targetId;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.downloadTargetResourceResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).downloadTargetResource(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.sendDownloadConfirmationResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.sendDownloadConfirmation(CMS.TranslationServices.TranslationsComTargetService.sendDownloadConfirmationRequest request) {
            return base.Channel.sendDownloadConfirmation(request);
        }
        
        public string sendDownloadConfirmation(string targetId, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.sendDownloadConfirmationRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.sendDownloadConfirmationRequest();
            inValue.targetId = targetId;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.sendDownloadConfirmationResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).sendDownloadConfirmation(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByDocumentsResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.getCompletedTargetsByDocuments(CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByDocumentsRequest request) {
            return base.Channel.getCompletedTargetsByDocuments(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target[] getCompletedTargetsByDocuments(string[] documentTickets, int maxResults, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByDocumentsRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByDocumentsRequest();
            inValue.documentTickets = documentTickets;
            inValue.maxResults = maxResults;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.getCompletedTargetsByDocumentsResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).getCompletedTargetsByDocuments(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.searchResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.search(CMS.TranslationServices.TranslationsComTargetService.searchRequest request) {
            return base.Channel.search(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.TargetPagedList search(CMS.TranslationServices.TranslationsComTargetService.TargetSearchRequest command, CMS.TranslationServices.TranslationsComTargetService.PagedListInfo info, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.searchRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.searchRequest();
            inValue.command = command;
            inValue.info = info;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.searchResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).search(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.browseTargetsByDocumentsResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.browseTargetsByDocuments(CMS.TranslationServices.TranslationsComTargetService.browseTargetsByDocumentsRequest request) {
            return base.Channel.browseTargetsByDocuments(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target[] browseTargetsByDocuments(string[] documentTickets, CMS.TranslationServices.TranslationsComTargetService.PagedListInfo info, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.browseTargetsByDocumentsRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.browseTargetsByDocumentsRequest();
            inValue.documentTickets = documentTickets;
            inValue.info = info;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.browseTargetsByDocumentsResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).browseTargetsByDocuments(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByDocumentsResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.getCanceledTargetsByDocuments(CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByDocumentsRequest request) {
            return base.Channel.getCanceledTargetsByDocuments(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target[] getCanceledTargetsByDocuments(string[] documentTickets, int maxResults, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByDocumentsRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByDocumentsRequest();
            inValue.documentTickets = documentTickets;
            inValue.maxResults = maxResults;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByDocumentsResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).getCanceledTargetsByDocuments(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByProjectsResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.getCanceledTargetsByProjects(CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByProjectsRequest request) {
            return base.Channel.getCanceledTargetsByProjects(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target[] getCanceledTargetsByProjects(string[] projectTickets, int maxResults, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByProjectsRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByProjectsRequest();
            inValue.projectTickets = projectTickets;
            inValue.maxResults = maxResults;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsByProjectsResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).getCanceledTargetsByProjects(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsBySubmissionsResponse CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType.getCanceledTargetsBySubmissions(CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsBySubmissionsRequest request) {
            return base.Channel.getCanceledTargetsBySubmissions(request);
        }
        
        public CMS.TranslationServices.TranslationsComTargetService.Target[] getCanceledTargetsBySubmissions(string[] submissionTickets, int maxResults, string userId) {
            CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsBySubmissionsRequest inValue = new CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsBySubmissionsRequest();
            inValue.submissionTickets = submissionTickets;
            inValue.maxResults = maxResults;
            inValue.userId = userId;
            CMS.TranslationServices.TranslationsComTargetService.getCanceledTargetsBySubmissionsResponse retVal = ((CMS.TranslationServices.TranslationsComTargetService.TargetService2PortType)(this)).getCanceledTargetsBySubmissions(inValue);
            return retVal.@return;
        }
    }
}

#pragma warning restore 1591
