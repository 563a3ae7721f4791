namespace CMS.TranslationServices.TranslationsComSubmissionService {

    // Data types of the submission service in the XML namespace the services share. The proxies name
    // no members for them and a submission's round trip reads none.

    /// <summary>
    /// Submission: documents sent for translation together.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class Submission {
    }

    /// <summary>
    /// Description of a submission to start.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class SubmissionInfo {
    }

    /// <summary>
    /// Page of submissions found by a search.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class SubmissionPagedList {
    }

    /// <summary>
    /// Page of submission search models found by a search.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class SubmissionSearchModelPagedList {
    }

    /// <summary>
    /// Conditions of a submission search.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class SubmissionSearchRequest {
    }

    /// <summary>
    /// Group of a submission's documents.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class DocumentGroup {
    }
}
