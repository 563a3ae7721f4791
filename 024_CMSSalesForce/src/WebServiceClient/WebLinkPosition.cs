#pragma warning disable 1591

namespace CMS.SalesForce.WebServiceClient
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public enum WebLinkPosition
    {
        fullScreen,
        none,
        topLeft,
    }
}

#pragma warning restore 1591
