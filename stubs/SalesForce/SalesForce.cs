// Stand-in for SalesForce (the partner SOAP API, the OAuth 2 token endpoint and the outbound messages of lead
// changes), which can't be had here: a HttpListener on 127.0.0.1. It keeps one organization with its connected app
// and user, the Lead schema (SalesForceStub.Lead.xml next to the program) and the leads.
//   POST /services/oauth2/token      refresh token grant: checks client id, secret and refresh token; gives
//                                    access_token and instance_url, or 400 invalid_grant
//   POST /services/Soap/u/<version>  describeSObject (INVALID_TYPE for other types than Lead) and getUserInfo,
//                                    as the session of the SessionHeader (INVALID_SESSION_ID for one not issued)
//   POST /stub/leads/<id>            changes the lead (form fields name=value; a new ID makes a lead), posts the
//                                    outbound message with the organization, a live session and the lead to the
//                                    site, and answers with the site's status and answer (the Ack)
// Environment: SALESFORCE_PORT (8130), SALESFORCE_CLIENT_ID (cms), SALESFORCE_CLIENT_SECRET (cms-secret),
// SALESFORCE_REFRESH_TOKEN (cms-refresh-token), SALESFORCE_ORGANIZATION_ID (00D000000000001AAA), SALESFORCE_USER
// (integration@cms.example), SALESFORCE_OUTBOUND_URL (http://127.0.0.1:8080/SalesForceLeadOutboundMessage.ashx).
// Each call is written to stdout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace CMS.Stubs
{
    public static class SalesForce
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Partner = "urn:partner.soap.sforce.com";
        private static readonly XNamespace Fault = "urn:fault.partner.soap.sforce.com";
        private static readonly XNamespace Outbound = "http://soap.sforce.com/2005/09/outbound";
        private static readonly XNamespace SObject = "urn:sobject.enterprise.soap.sforce.com";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        private static readonly object Lock = new object();
        private static readonly HashSet<string> Sessions = new HashSet<string>();
        private static readonly Dictionary<string, Dictionary<string, string>> Leads = new Dictionary<string, Dictionary<string, string>>();
        private static XElement Schema;
        private static string InstanceUrl;


        private static string Setting(string name, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }


        public static void Main()
        {
            Schema = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SalesForceStub.Lead.xml"));
            InstanceUrl = "http://127.0.0.1:" + Setting("SALESFORCE_PORT", "8130");
            var listener = new HttpListener();
            listener.Prefixes.Add(InstanceUrl + "/");
            listener.Start();
            Console.WriteLine("SalesForce stand-in on " + InstanceUrl);
            while (true)
            {
                var context = listener.GetContext();
                System.Threading.ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }


        private static void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            int status = 200;
            string answer, contentType = "text/xml; charset=utf-8";
            try
            {
                if (path == "/services/oauth2/token")
                {
                    contentType = "application/json";
                    answer = Token(HttpUtility.ParseQueryString(body), out status);
                }
                else if (path.StartsWith("/services/Soap/u/"))
                {
                    answer = SoapCall(XElement.Parse(body), out status);
                }
                else if (path.StartsWith("/stub/leads/"))
                {
                    answer = ChangeLead(path.Substring("/stub/leads/".Length), HttpUtility.ParseQueryString(body), out status);
                }
                else
                {
                    status = 404;
                    answer = "";
                }
            }
            catch (Exception ex)
            {
                status = 400;
                contentType = "text/plain";
                answer = ex.Message;
            }

            Console.WriteLine(path + " " + status);
            byte[] bytes = new UTF8Encoding(false).GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }


        /// <summary>
        /// Refresh token grant of the connected app's user.
        /// </summary>
        private static string Token(System.Collections.Specialized.NameValueCollection form, out int status)
        {
            if (form["grant_type"] != "refresh_token" || form["client_id"] != Setting("SALESFORCE_CLIENT_ID", "cms")
                || form["client_secret"] != Setting("SALESFORCE_CLIENT_SECRET", "cms-secret") || form["refresh_token"] != Setting("SALESFORCE_REFRESH_TOKEN", "cms-refresh-token"))
            {
                status = 400;
                return "{\"error\":\"invalid_grant\",\"error_description\":\"expired access/refresh token\"}";
            }

            status = 200;
            // The answer has only access_token, instance_url and token_type, while the SalesForce
            // token endpoint also gives id, issued_at and signature.
            return "{\"access_token\":\"" + NewSession() + "\",\"instance_url\":\"" + InstanceUrl + "\",\"token_type\":\"Bearer\"}";
        }


        private static string NewSession()
        {
            string session = Setting("SALESFORCE_ORGANIZATION_ID", "00D000000000001AAA") + "!" + Guid.NewGuid().ToString("N");
            lock (Lock)
            {
                // Sessions are never removed in this stub, so an issued session stays live until
                // the process ends; SalesForce sessions expire after the organization's session
                // timeout.
                Sessions.Add(session);
            }
            return session;
        }


        /// <summary>
        /// describeSObject and getUserInfo as the header's session.
        /// </summary>
        private static string SoapCall(XElement envelope, out int status)
        {
            var call = envelope.Element(Soap + "Body").Elements().First();
            string session = (string)envelope.Descendants(Partner + "sessionId").FirstOrDefault() ?? "";
            bool live;
            lock (Lock)
            {
                live = Sessions.Contains(session);
            }
            if (!live)
            {
                status = 500;
                return SoapFault("INVALID_SESSION_ID", "Invalid Session ID found in SessionHeader: Illegal Session", "UnexpectedErrorFault");
            }

            XElement result;
            switch (call.Name.LocalName)
            {
                case "describeSObject":
                    string type = (string)call.Element(Partner + "sObjectType");
                    if (type != (string)Schema.Attribute("name"))
                    {
                        status = 500;
                        return SoapFault("INVALID_TYPE", "sObject type '" + type + "' is not supported.", "InvalidSObjectFault");
                    }
                    // Each field carries only these eight elements and the result only its fields,
                    // label and name; SalesForce's describeSObject also gives properties such as
                    // createable, updateable and picklist values.
                    result = new XElement(Partner + "result",
                        Schema.Elements("field").Select(f => new XElement(Partner + "fields",
                            new XElement(Partner + "digits", (string)f.Attribute("digits") ?? "0"),
                            new XElement(Partner + "label", (string)f.Attribute("label")),
                            new XElement(Partner + "length", (string)f.Attribute("length") ?? "0"),
                            new XElement(Partner + "name", (string)f.Attribute("name")),
                            new XElement(Partner + "nillable", (string)f.Attribute("nillable")),
                            new XElement(Partner + "precision", (string)f.Attribute("precision") ?? "0"),
                            new XElement(Partner + "scale", (string)f.Attribute("scale") ?? "0"),
                            new XElement(Partner + "type", (string)f.Attribute("type")))),
                        new XElement(Partner + "label", (string)Schema.Attribute("label")),
                        new XElement(Partner + "name", (string)Schema.Attribute("name")));
                    break;

                case "getUserInfo":
                    // Only organizationId and userName are given, while SalesForce's getUserInfo
                    // also returns the user's id, full name, email, locale and more.
                    result = new XElement(Partner + "result",
                        new XElement(Partner + "organizationId", session.Split('!')[0]),
                        new XElement(Partner + "userName", Setting("SALESFORCE_USER", "integration@cms.example")));
                    break;

                default:
                    status = 500;
                    return SoapFault("UNKNOWN_EXCEPTION", "Operation " + call.Name.LocalName + " is not supported.", "UnexpectedErrorFault");
            }

            status = 200;
            return Envelope(new XElement(Partner + (call.Name.LocalName + "Response"), result));
        }


        private static string SoapFault(string code, string message, string faultType)
        {
            return Envelope(new XElement(Soap + "Fault", new XAttribute(XNamespace.Xmlns + "sf", Fault),
                new XElement("faultcode", "sf:" + code),
                new XElement("faultstring", code + ": " + message),
                new XElement("detail", new XElement(Fault + faultType,
                    new XElement(Fault + "exceptionCode", code),
                    new XElement(Fault + "exceptionMessage", message)))));
        }


        private static string Envelope(XElement content)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XElement(Soap + "Body", content)).ToString(SaveOptions.DisableFormatting);
        }


        /// <summary>
        /// Changes the lead's fields (checked against the schema) and posts its outbound message to the site.
        /// </summary>
        private static string ChangeLead(string id, System.Collections.Specialized.NameValueCollection form, out int status)
        {
            Dictionary<string, string> lead;
            lock (Lock)
            {
                if (!Leads.TryGetValue(id, out lead))
                {
                    lead = Leads[id] = new Dictionary<string, string> { { "Id", id } };
                }
                foreach (string name in form.AllKeys)
                {
                    var field = Schema.Elements("field").FirstOrDefault(f => (string)f.Attribute("name") == name) ?? throw new Exception("No such field: " + name);
                    lead[name] = Check((string)field.Attribute("type"), form[name]);
                }
            }

            var sObject = new XElement(Outbound + "sObject", new XAttribute(XNamespace.Xmlns + "sf", SObject), new XAttribute(Xsi + "type", "sf:Lead"),
                Schema.Elements("field").Select(f => (string)f.Attribute("name")).Select(name => lead.ContainsKey(name) && lead[name] != ""
                    ? new XElement(SObject + name, lead[name])
                    : new XElement(SObject + name, new XAttribute(Xsi + "nil", "true"))));
            string message = Envelope(new XElement(Outbound + "notifications", new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                new XElement(Outbound + "OrganizationId", Setting("SALESFORCE_ORGANIZATION_ID", "00D000000000001AAA")),
                new XElement(Outbound + "ActionId", "04k000000000001AAA"),
                new XElement(Outbound + "SessionId", NewSession()),
                new XElement(Outbound + "PartnerUrl", InstanceUrl + "/services/Soap/u/45.0"),
                new XElement(Outbound + "Notification", new XElement(Outbound + "Id", "04l" + Guid.NewGuid().ToString("N").Substring(0, 15)), sObject)));

            // The outbound message is posted once and the site's answer is passed back as it is;
            // SalesForce retries an outbound message that is not acknowledged.
            var request = (HttpWebRequest)WebRequest.Create(Setting("SALESFORCE_OUTBOUND_URL", "http://127.0.0.1:8080/SalesForceLeadOutboundMessage.ashx"));
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"\"");
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            request.GetRequestStream().Write(bytes, 0, bytes.Length);
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            status = (int)response.StatusCode;
            return new StreamReader(response.GetResponseStream()).ReadToEnd();
        }


        /// <summary>
        /// The value in its XML form, checked against the field type; empty for null.
        /// </summary>
        private static string Check(string type, string value)
        {
            if (value == "")
            {
                return value;
            }
            switch (type)
            {
                case "boolean":
                    return XmlConvert.ToString(XmlConvert.ToBoolean(value));
                case "int":
                    return XmlConvert.ToString(int.Parse(value));
                case "currency":
                    return XmlConvert.ToString(double.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
                case "date":
                    return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified).ToString("yyyy-MM-dd");
                default:
                    return value;
            }
        }
    }
}
