/*
 * Gives the API's SOAP faults a data-contract shape that the operations' fault contracts can
 * deserialize. ApiFault carries the exception code and message. Each empty subclass adds only its
 * own contract name in the same fault namespace, which lets the serializer tell the fault kinds
 * apart while all of them expose the same two fields.
 */
using System.Runtime.Serialization;

#pragma warning disable 1591

namespace CMS.SalesForce.WebServiceClient.fault.partner.soap.sforce.com
{
    /// <summary>
    /// Fault of an API call as the operations' fault contracts read it (DataContract form, since the
    /// operations' XmlSerializerFormat does not support faults): its code and message.
    /// </summary>
    [DataContract(Name = "ApiFault", Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class ApiFault
    {
        /// <summary>
        /// Order 0 makes the code the first element read from the fault detail, ahead of the
        /// message.
        /// </summary>
        [DataMember(Order = 0)]
        public ExceptionCode exceptionCode;

        /// <summary>
        /// Order 1 places the message after the code; it stays null when the detail has no message
        /// element.
        /// </summary>
        [DataMember(Order = 1)]
        public string exceptionMessage;
    }

    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class LoginFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class UnexpectedErrorFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class InvalidIdFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class InvalidSObjectFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class InvalidFieldFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class MalformedQueryFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class InvalidQueryLocatorFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class MalformedSearchFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class InvalidNewPasswordFault : ApiFault { }
    [DataContract(Namespace = "urn:fault.partner.soap.sforce.com")] public partial class InvalidOldPasswordFault : ApiFault { }
}

#pragma warning restore 1591
