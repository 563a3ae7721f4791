/*
 * Defines request and response message contracts for remote target operations, one pair per
 * operation. Each request is wrapped in an element named after the operation, and each response in
 * an element with Response appended, all in one shared namespace. Request members go out in their
 * Order values, with the identifying ticket or id first and userId always last. Each response has
 * a single member read from its return element. The EditorBrowsable Advanced attribute keeps these
 * types out of ordinary editor member lists.
 */
namespace CMS.TranslationServices.TranslationsComTargetService {

    // Message contracts of the target operations whose wrappers the client has (TargetService2PortTypeClient).

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findByTicket", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class findByTicketRequest {

        /// <summary>
        /// Order 0 puts the ticket first inside the findByTicket wrapper; changing Order reorders
        /// the XML that is sent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string ticket;

        /// <summary>
        /// As in every request here, userId is the last body member.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
    }

    /// <summary>
    /// Reply to findByTicket, carrying the matching Target or nothing.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findByTicketResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class findByTicketResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Target @return;
    }

    /// <summary>
    /// Request that cancels one target, identified by its id.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelTarget", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class cancelTargetRequest {

        /// <summary>
        /// The target id goes first, at Order 0.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string targetId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
    }

    /// <summary>
    /// Reply to cancelTarget with a single string result, which may arrive as nil and read as null.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelTargetResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class cancelTargetResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;
    }

    /// <summary>
    /// Cancels by document instead of by target id, so it needs both the document ticket and a
    /// locale.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelTargetByDocumentId", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class cancelTargetByDocumentIdRequest {

        /// <summary>
        /// DocumentTicket is a complex type and is serialized as a nested element, not as a plain
        /// string.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public DocumentTicket documentId;

        /// <summary>
        /// Locale that, together with the document ticket, selects the target to cancel.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string targetLocale;

        /// <summary>
        /// userId moves to Order 2 because this request has three members.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
    }

    /// <summary>
    /// Reply to cancelTargetByDocumentId with a nullable string result.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelTargetByDocumentIdResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class cancelTargetByDocumentIdResponse {

        /// <summary>
        /// A nil element reads as null, as in the other string replies.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;
    }

    /// <summary>
    /// Asks for completed targets of several submissions in one call, capped by maxResults.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompletedTargetsBySubmissions", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class getCompletedTargetsBySubmissionsRequest {

        /// <summary>
        /// XmlElement on an array makes each entry a repeated sibling element with no enclosing
        /// array element. For example, two tickets give two submissionTickets elements directly
        /// inside the wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("submissionTickets")]
        public string[] submissionTickets;

        /// <summary>
        /// maxResults is an int, so it is always sent; if it is left unset, 0 goes out.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public int maxResults;

        /// <summary>
        /// Last body member, at Order 2.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
    }

    /// <summary>
    /// Reply carrying the completed targets for the given submissions.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompletedTargetsBySubmissionsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class getCompletedTargetsBySubmissionsResponse {

        /// <summary>
        /// Each repeated return element becomes one Target in the array. IsNullable applies to each
        /// entry, so a single entry can be null.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Target[] @return;
    }

    /// <summary>
    /// Same shape as the submissions request, but keyed by project tickets.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompletedTargetsByProjects", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class getCompletedTargetsByProjectsRequest {

        /// <summary>
        /// Serialized as one projectTickets element per array entry, with no wrapping array
        /// element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("projectTickets")]
        public string[] projectTickets;

        /// <summary>
        /// Result cap, sent even when left at 0.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public int maxResults;

        /// <summary>
        /// Caller's user id, last as always.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=2)]
        public string userId;
    }

    /// <summary>
    /// Reply carrying the completed targets for the given projects.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompletedTargetsByProjectsResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class getCompletedTargetsByProjectsResponse {

        /// <summary>
        /// Repeated return elements, each read into one Target, and any of them may be nil.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Target[] @return;
    }

    /// <summary>
    /// Requests the translated resource of one target.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadTargetResource", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class downloadTargetResourceRequest {

        /// <summary>
        /// Identifies the target whose resource is fetched.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string targetId;

        /// <summary>
        /// Caller's user id at Order 1.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
    }

    /// <summary>
    /// Reply holding the downloaded resource as a RepositoryItem.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadTargetResourceResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class downloadTargetResourceResponse {

        /// <summary>
        /// Null when the element comes back nil, so check it before reading the resource.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RepositoryItem @return;
    }

    /// <summary>
    /// Reports that a target's resource was downloaded; same two parameters as
    /// downloadTargetResource.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendDownloadConfirmation", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class sendDownloadConfirmationRequest {

        /// <summary>
        /// The same target id that was used for the download.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        public string targetId;

        /// <summary>
        /// Caller's user id at Order 1.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=1)]
        public string userId;
    }

    /// <summary>
    /// Reply to the confirmation with a single string result.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendDownloadConfirmationResponse", WrapperNamespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", IsWrapped=true)]
    public class sendDownloadConfirmationResponse {

        /// <summary>
        /// The string result may be nil and read back as null.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://impl.services2.service.ws.projectdirector.gs4tr.org", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;
    }
}
