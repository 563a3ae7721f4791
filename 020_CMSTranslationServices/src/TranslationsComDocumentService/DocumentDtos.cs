namespace CMS.TranslationServices.TranslationsComDocumentService {

    // Data types of the document service in the XML namespace the services share. The proxies give no
    // members for them; each has only what a submission's round trip reads.

    /// <summary>
    /// Document to submit: its project, submission and locales.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class DocumentInfo {

        /// <summary>
        /// Ticket of the project.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string projectTicket { get; set; }

        /// <summary>
        /// Ticket of the submission to add the document to; empty starts a new submission.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string submissionTicket { get; set; }

        /// <summary>
        /// Locale of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string sourceLocale { get; set; }

        /// <summary>
        /// Locales to translate the document into.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("targetLocales", IsNullable=true, Order=3)]
        public string[] targetLocales { get; set; }
    }

    /// <summary>
    /// Description of a resource (file).
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class ResourceInfo {

        /// <summary>
        /// File name of the resource.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }

    /// <summary>
    /// Page of documents found by a search.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class DocumentPagedList {
    }

    /// <summary>
    /// Conditions of a document search.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class DocumentSearchRequest {
    }

    /// <summary>
    /// Date of an announcement.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class Date {
    }

    /// <summary>
    /// File format profile of a project.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class FileFormatProfile {
    }

    /// <summary>
    /// Metadata item of a project.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class Metadata {
    }

    /// <summary>
    /// Custom field configuration of a project.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class ProjectCustomFieldConfiguration {
    }

    /// <summary>
    /// Description of a project.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class ProjectInfo {
    }

    /// <summary>
    /// Workflow definition of a project.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class WorkflowDefinition {
    }
}
