namespace CMS.TranslationServices.TranslationsComSubmissionService
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addSubmitter", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class addSubmitterRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string submissionTicket;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public addSubmitterRequest() {
        }
        
        public addSubmitterRequest(string submissionTicket, string username, string userId) {
            this.submissionTicket = submissionTicket;
            this.username = username;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addSubmitterResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class addSubmitterResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string @return;
        
        public addSubmitterResponse() {
        }
        
        public addSubmitterResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelSubmission", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class cancelSubmissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string submissionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
        
        public cancelSubmissionRequest() {
        }
        
        public cancelSubmissionRequest(string submissionId, string userId) {
            this.submissionId = submissionId;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelSubmissionResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class cancelSubmissionResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string @return;
        
        public cancelSubmissionResponse() {
        }
        
        public cancelSubmissionResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelSubmissionWithComment", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class cancelSubmissionWithCommentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string submissionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string comment;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
        
        public cancelSubmissionWithCommentRequest() {
        }
        
        public cancelSubmissionWithCommentRequest(string submissionId, string comment, string userId) {
            this.submissionId = submissionId;
            this.comment = comment;
            this.userId = userId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelSubmissionWithCommentResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public partial class cancelSubmissionWithCommentResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string @return;
        
        public cancelSubmissionWithCommentResponse() {
        }
        
        public cancelSubmissionWithCommentResponse(string @return) {
            this.@return = @return;
        }
    }
}
