namespace CMS.TranslationServices.TranslationsComTargetService {
    using ResourceInfo = CMS.TranslationServices.TranslationsComDocumentService.ResourceInfo;

    // Data types of the target service in the XML namespace the services share. The proxies give no
    // members for them; each has only what a submission's round trip reads.

    /// <summary>
    /// Translation of a document into one target locale.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class Target {

        /// <summary>
        /// Ticket of the target (the targetId of the target operations).
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string ticket { get; set; }

        /// <summary>
        /// Locale the document is translated into.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string targetLocale { get; set; }
    }

    /// <summary>
    /// Page of targets found by a search.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class TargetPagedList {
    }

    /// <summary>
    /// Conditions of a target search.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class TargetSearchRequest {
    }

    /// <summary>
    /// Page requested from a search or browse operation.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class PagedListInfo {
    }

    /// <summary>
    /// Ticket of a submitted document.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class DocumentTicket {

        /// <summary>
        /// Ticket of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string ticket { get; set; }

        /// <summary>
        /// Ticket of the submission the document belongs to (the submissionId of startSubmission).
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string submissionTicket { get; set; }
    }

    /// <summary>
    /// Downloaded resource: its description and bytes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class RepositoryItem {

        /// <summary>
        /// Bytes of the resource.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true, Order=0)]
        public byte[] data { get; set; }

        /// <summary>
        /// Description of the resource (its name).
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public ResourceInfo resourceInfo { get; set; }
    }
}
