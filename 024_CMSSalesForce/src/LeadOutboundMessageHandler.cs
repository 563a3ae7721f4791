/*
 * Receives SalesForce outbound messages about leads, posted as SOAP XML, and copies the lead's
 * data onto the matching contact. ProcessRequestAsync reads and parses the body, ValidateSession
 * checks the embedded session against the SalesForce API, and GetContactUpdater deserializes the
 * lead, finds the contact whose ContactSalesForceLeadID equals the lead ID, and hands both to a
 * ContactUpdater with the stored field mapping. One lazily built Client, created from encrypted
 * credentials in settings, serves both validation and entity description. Every path ends in
 * Respond, which returns a SOAP acknowledgement whose Ack flag and status code reflect the
 * outcome.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using System.Xml;

using CMS.ContactManagement;
using CMS.Core;
using CMS.DataEngine;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.IO;

namespace CMS.SalesForce
{
    /// <summary>
    /// Provides the <see href="https://developer.salesforce.com/docs/atlas.en-us.api.meta/api/sforce_api_om_outboundmessaging.htm">SalesForce Outbound Message</see> endpoint.
    /// </summary>
    /// <remarks>
    /// Because this endpoint can be called by anyone, validation of the caller's identity is performed in the handler based on the data
    /// in the request.
    /// </remarks>
    public class LeadOutboundMessageHandler : HttpTaskAsyncHandler, IReadOnlySessionState
    {
        /// <summary>
        /// Cached client, filled on the first successful access to Client and reused for the rest
        /// of this handler instance.
        /// </summary>
        private SalesForceClient mClient;

        /// <summary>
        /// Used both as the soapenv prefix in XPath lookups and in the acknowledgement envelope.
        /// </summary>
        private const string SOAPENV_NS = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// Bound to the sf prefix for XPath lookups and used as the default namespace of the
        /// acknowledgement body.
        /// </summary>
        private const string OUTBOUND_NS = "http://soap.sforce.com/2005/09/outbound";
        private readonly IEventLogService eventLogService = null;

        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="IHttpHandler"/> instance.
        /// </summary>
        public override bool IsReusable
        {
            get
            {
                // Returning false means the cached client is never shared with a later request
                // through this instance.
                return false;
            }
        }

        /// <summary>
        /// Gets the <see cref="SalesForceClient"/> to communicate with SalesForce.
        /// </summary>
        private SalesForceClient Client
        {
            get
            {
                // When credentials are missing nothing is cached, so each later access reads the
                // settings again.
                if (mClient == null)
                {
                    var credentials = GetCredentials();
                    if (credentials == null)
                    {
                        return null;
                    }

                    ISalesForceClientProvider clientProvider = CreateSalesForceClientProvider(credentials);
                    // Created only once per instance; later accesses return this same client.
                    mClient = clientProvider.CreateClient();
                }
                
                return mClient;
            }
        }

        /// <summary>
        /// Creates an instance of <see cref="LeadOutboundMessageHandler"/>.
        /// </summary>
        public LeadOutboundMessageHandler()
        {
            eventLogService = Service.Resolve<IEventLogService>();
        }

        /// <summary>
        /// Initiates an asynchronous call to the HTTP handler.
        /// </summary>
        public override async Task ProcessRequestAsync(HttpContext context)
        {
            // Reading Client here loads credentials before the body is touched; without them the
            // message gets Ack false and status 500 and is never parsed.
            if (Client == null)
            {
                eventLogService.LogError(nameof(LeadOutboundMessageHandler), nameof(ProcessRequestAsync), "Unable to load SalesForce credentials.");
                Respond(context, false);
                return;
            }

            // Stays true only if parsing, validation and the contact update all finish without
            // throwing.
            bool success = true;
            try
            {
                string postedXmlContent;
                using (var inputReader = StreamReader.New(context.Request.InputStream))
                {
                    postedXmlContent = await inputReader.ReadToEndAsync();
                }

                var postedXmlDocument = new XmlDocument();
                // Malformed XML throws here and is caught below, producing a failed
                // acknowledgement.
                postedXmlDocument.LoadXml(postedXmlContent);

                // IMPORTANT: Do this before reading the posted entity. Validating immediately protects against errors reading the entity causing
                // sensitive data to be logged (i.e. if an exception leaks information to log).
                if (!ValidateSession(postedXmlDocument))
                {
                    // Throwing sends a rejected session through the same logging and failure
                    // response as any other error.
                    throw new InvalidOperationException("The session information in the posted message is not valid.");
                }

                // Reached only after validation succeeds; lookup, mapping or update errors all
                // fall into the catch.
                GetContactUpdater(postedXmlDocument).Update();
            }
            catch (Exception e)
            {
                success = false;
                eventLogService.LogException(nameof(LeadOutboundMessageHandler), nameof(ProcessRequestAsync), e);
            }

            Respond(context, success);
        }

        /// <summary>
        /// Creates an <see cref="ISalesForceClientProvider"/> from the provided <paramref name="credentials"/>.
        /// </summary>
        /// <param name="credentials">Organization credentials to use in the provider.</param>
        /// <returns>SalesForce client provider.</returns>
        private ISalesForceClientProvider CreateSalesForceClientProvider(OrganizationCredentials credentials)
        {
            // The session provider authenticates with the stored refresh token and client ID and
            // secret; the singleton-scope provider wraps it to create clients.
            var sessionProvider = new RefreshTokenSessionProvider
            {
                RefreshToken = credentials.RefreshToken,
                ClientId = credentials.ClientId,
                ClientSecret = credentials.ClientSecret
            };

            return new SingletonScopeSalesForceClientProvider(sessionProvider);
        }

        /// <summary>
        /// Creates a <see cref="ContactUpdater"/> to update or insert/update contacts in SalesForce using the SalesForce lead found in the posted XML.
        /// </summary>
        /// <param name="postedXml">XML that contains SalesForce information about leads.</param>
        /// <returns>Contact updater.</returns>
        /// <exception cref="InvalidOperationException"><paramref name="postedXml"/> doesn't contain the SalesForce lead ID.</exception>
        private ContactUpdater GetContactUpdater(XmlDocument postedXml)
        {
            ContactFormInfoProvider contactFormInfoProvider = new ContactFormInfoProvider();
            // Describes the contact's fields, passed to ContactUpdater along with the contact
            // itself.
            FormInfo contactFormInfo = contactFormInfoProvider.GetFormInfo();

            // Asks SalesForce for the Lead field model so the serializer knows which fields to
            // read from the posted XML.
            EntityModel entityModel = Client.DescribeEntity("Lead");

            // The namespace manager supplies the sf and soapenv prefixes the serializer's lookups
            // rely on.
            Entity lead = new EntitySerializer(postedXml, GetNamespaceManager(postedXml)).Deserialize(entityModel);
            if (string.IsNullOrEmpty(lead.Id))
            {
                throw new InvalidOperationException("The SalesForce lead ID was not found in the entity.");
            }

            // Only the first contact returned with this lead ID is updated; any others sharing the
            // ID are left unchanged.
            ContactInfo contactToReplicateTo = ContactInfo.Provider.Get().WhereEquals("ContactSalesForceLeadID", lead.Id).FirstOrDefault();
            if (contactToReplicateTo == null)
            {
                throw new InvalidOperationException(string.Format("No contact was found with lead ID '{0}.'", lead.Id));
            }

            // Supplies the converters ContactUpdater uses to turn lead attribute values into
            // contact field values.
            var converterFactory = new AttributeValueConverterFactory();

            return new ContactUpdater(converterFactory, GetMapping(), lead, contactFormInfo, contactToReplicateTo);
        }

        /// <summary>
        /// Gets the stored SalesForce organization credentials.
        /// </summary>
        /// <returns>SalesForce credentials or <c>null</c> if no organization credentials exist.</returns>
        private OrganizationCredentials GetCredentials()
        {
            // The setting holds encrypted serialized credentials; an empty value means none are
            // configured and null is returned.
            var encryptedCredentials = SettingsKeyInfoProvider.GetValue("CMSSalesForceCredentials");
            if (!string.IsNullOrEmpty(encryptedCredentials))
            {
                // Trailing NUL characters are trimmed from the decrypted text so they never reach
                // the deserializer.
                var decryptedCredentials = EncryptionHelper.DecryptData(encryptedCredentials).TrimEnd('\0');
                return OrganizationCredentials.Deserialize(decryptedCredentials);
            }

            return null;
        }

        /// <summary>
        /// Gets the mapping of Kentico contact to SalesForce lead fields.
        /// </summary>
        /// <returns>Mapping.</returns>
        private Mapping GetMapping()
        {
            // A missing mapping setting stops processing with a localized SalesForceException,
            // which the request's catch logs as a failure.
            var serializedMapping = SettingsKeyInfoProvider.GetValue("CMSSalesForceLeadReplicationMapping");
            if (string.IsNullOrEmpty(serializedMapping))
            {
                throw new SalesForceException(ResHelper.GetString("sf.leadreplication.nocontactmapping"));
            }

            var mappingSerializer = new MappingSerializer();
            var mapping = mappingSerializer.DeserializeMapping(serializedMapping);

            // The mapping must name an external identifier attribute; without one no update is
            // attempted.
            if (string.IsNullOrEmpty(mapping.ExternalIdentifierAttributeName))
            {
                throw new SalesForceException(ResHelper.GetString("sf.leadreplication.noexternalid"));
            }

            return mapping;
        }

        /// <summary>
        /// Creates an <see cref="XmlNamespaceManager"/> that contains the SalesForce outbound message namespace prefixes and URLs.
        /// </summary>
        /// <param name="xmlDoc">The XML document to create the namespace manager for.</param>
        /// <returns>XML namespace manager</returns>
        private XmlNamespaceManager GetNamespaceManager(XmlDocument xmlDoc)
        {
            // Built on the document's own NameTable so prefixed XPath queries can run against it.
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            namespaceManager.AddNamespace("sf", OUTBOUND_NS);
            namespaceManager.AddNamespace("soapenv", SOAPENV_NS);

            return namespaceManager;
        }

        /// <summary>
        /// Sends an HTTP response.
        /// </summary>
        /// <param name="context">HTTP context containing the response.</param>
        /// <param name="success"><c>true</c> if the request was processed with no errors.</param>
        private void Respond(HttpContext context, bool success)
        {
            // The acknowledgement echoes the outbound namespace and carries Ack true or false to
            // match success.
            string responseBody =
                $"<soapenv:Envelope xmlns:soapenv=\"{SOAPENV_NS}\"><soapenv:Body><notificationsResponse xmlns=\"{OUTBOUND_NS}\"><Ack>{(success ? "true" : "false")}</Ack></notificationsResponse></soapenv:Body></soapenv:Envelope>";

            context.Response.Write(responseBody);

            if (success)
            {
                // Success is reported as 200 together with Ack true.
                context.Response.StatusCode = (int)System.Net.HttpStatusCode.OK;
            }
            else
            {
                // Any failure, including missing credentials or a rejected session, is reported as
                // 500 with Ack false.
                context.Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
            }

            // Flushing sends the buffered body and the status code to the caller.
            context.Response.Flush();
        }

        /// <summary>
        /// Validates the session information in posted XML.
        /// </summary>
        /// <param name="postedXml">XML posted by SalesForce.</param>
        /// <returns><c>true</c> if the session information is valid.</returns>
        private bool ValidateSession(XmlDocument postedXml)
        {
            XmlNamespaceManager namespaceManager = GetNamespaceManager(postedXml);
            // If the notifications element is absent, this returns null and the next line throws;
            // ProcessRequestAsync catches that and sends a failed acknowledgement.
            XmlNode notifications = postedXml.DocumentElement.SelectSingleNode("soapenv:Body/sf:notifications", namespaceManager);
            XmlNode sessionIdNode = notifications.SelectSingleNode("sf:SessionId", namespaceManager);
            XmlNode organizationIdNode = notifications.SelectSingleNode("sf:OrganizationId", namespaceManager);

            // Both the session ID and the organization ID must be present; otherwise the message
            // is rejected without calling SalesForce.
            if (sessionIdNode == null || organizationIdNode == null)
            {
                return false;
            }

            try
            {
                // If the session is invalid, a SalesForce API exception will be thrown
                return Client.GetUserInfo(sessionIdNode.InnerText).organizationId.Equals(organizationIdNode.InnerText, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception e)
            {
                // Errors are logged here and the method returns false instead of letting them
                // propagate.
                eventLogService.LogException(nameof(LeadOutboundMessageHandler), nameof(ValidateSession), e);
            }

            return false;
        }
    }
}
