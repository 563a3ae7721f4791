using System.Xml.Serialization;

#pragma warning disable 1591

namespace CMS.SalesForce.WebServiceClient
{
    /// <summary>
    /// SOAP header carrying the session (access token) a call is made as. Mono's WCF writes message headers with the
    /// DataContractSerializer even under XmlSerializerFormat, hence the DataContract of the same namespace.
    /// </summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    [System.Runtime.Serialization.DataContract(Namespace = "urn:partner.soap.sforce.com")]
    public partial class SessionHeader
    {
        [System.Runtime.Serialization.DataMember]
        public string sessionId;
    }


    /// <summary>
    /// Description of an object type (describeSObject): its name, label and fields.
    /// </summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class DescribeSObjectResult
    {
        [XmlElement("fields")]
        public Field[] fields;

        public string label;

        public string name;
    }


    /// <summary>
    /// Field of an object type: name, label, type (boolean, int, double, date, datetime, string, id, ...),
    /// whether it takes null, and its size (digits of an integer, precision and scale of a number, length of a text).
    /// </summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class Field
    {
        public int digits;

        public string label;

        public int length;

        public string name;

        public bool nillable;

        public int precision;

        public int scale;

        public string type;
    }


    /// <summary>
    /// The user and organization of a session (getUserInfo).
    /// </summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class GetUserInfoResult
    {
        public string organizationId;

        public string userName;
    }


    /// <summary>
    /// Fault of an API call (XmlSerializer form).
    /// </summary>
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class ApiFault
    {
        public ExceptionCode exceptionCode;

        public string exceptionMessage;
    }


    // Known types of the operations that no call of SalesForceClient reads.

    [XmlType(Namespace = "urn:partner.soap.sforce.com")] public partial class location { }
    [XmlType(Namespace = "urn:partner.soap.sforce.com")] public partial class ChangeEventHeader { }
    [XmlType(Namespace = "urn:partner.soap.sforce.com")] public partial class NameObjectValuePair { }
    [XmlType(Namespace = "urn:partner.soap.sforce.com")] public partial class SearchLayoutFieldsDisplayed { }
    [XmlType(Namespace = "urn:partner.soap.sforce.com")] public partial class SearchLayoutButtonsDisplayed { }
}

#pragma warning restore 1591
