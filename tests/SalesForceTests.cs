/*
 * Drives the site's SalesForce integration against a local stub process. SalesForceStandIn starts
 * the stub once per test run. It relays every outbound message the stub posts back into whichever
 * site host the latest ChangeLead call named, then returns that site's status and body to the
 * stub. The tests build a site whose web.config points at the stub, create contacts linked to a
 * lead, and change the lead through the stub or post messages directly. They then read back the
 * contact's columns and the event log, and also check sessions, attribute converters, credentials
 * and contact merging inside the site's domain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using CMS.ContactManagement;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.FormEngine;
using CMS.SalesForce;
using CMS.SettingsProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The SalesForce stand-in (stubs/SalesForce) on the tests' port 8131, posting its outbound messages to 8132, where
    /// they are passed to the site of the running test.
    /// </summary>
    public class SalesForceStandIn
    {
        /// <summary>
        /// The stand-in, started at the first use and stopped when the tests end.
        /// </summary>
        public static readonly Lazy<SalesForceStandIn> Running = new Lazy<SalesForceStandIn>(() => new SalesForceStandIn());

        /// <summary>
        /// The site that gets the outbound messages.
        /// </summary>
        public SiteHost Site;


        /// <summary>
        /// Starts the stub with mono from the test assembly's folder. Environment variables tell it
        /// which port to serve and where to post outbound messages. The relay listener is then
        /// opened on that outbound port, and the process is killed when the test process exits.
        /// </summary>
        private SalesForceStandIn()
        {
            var info = new ProcessStartInfo("mono", Path.Combine(Path.GetDirectoryName(typeof(SalesForceStandIn).Assembly.Location), "SalesForceStub.exe"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            info.EnvironmentVariables["SALESFORCE_PORT"] = "8131";
            info.EnvironmentVariables["SALESFORCE_OUTBOUND_URL"] = "http://127.0.0.1:8132/SalesForceLeadOutboundMessage.ashx";
            var process = Process.Start(info);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => process.Kill();
            // Blocks until the stub writes its first line of output, so no request is sent to it
            // before that point.
            process.StandardOutput.ReadLine();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8132/");
            listener.Start();
            // Serves one request at a time in an endless loop. The method, path, body and content
            // type go to Site, and the site's status and bytes are copied back. The thread is a
            // background thread, so it does not keep the test process alive.
            new Thread(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    var response = Site.Request(context.Request.HttpMethod, context.Request.Url.AbsolutePath, body: new StreamReader(context.Request.InputStream).ReadToEnd(),
                        headers: new Dictionary<string, string> { { "Content-Type", context.Request.ContentType } });
                    context.Response.StatusCode = response.Status;
                    context.Response.OutputStream.Write(response.Bytes, 0, response.Bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }


        /// <summary>
        /// Changes the lead in the stand-in, which posts it to the site; returns the status and the Ack.
        /// </summary>
        public string ChangeLead(SiteHost site, string leadId, string fields)
        {
            // Site is set before the post because the stub delivers the outbound message to the
            // relay while this request is still open. The Ack it returns comes from that site.
            Site = site;
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                try
                {
                    // A success answer gives "200 " plus the Ack. An error status makes WebClient
                    // throw, and the catch builds the same shape from the error response, for
                    // example "500 false".
                    return "200 " + Ack(client.UploadString("http://127.0.0.1:8131/stub/leads/" + leadId, fields));
                }
                catch (WebException ex)
                {
                    return (int)((HttpWebResponse)ex.Response).StatusCode + " " + Ack(new StreamReader(ex.Response.GetResponseStream()).ReadToEnd());
                }
            }
        }


        public static string Ack(string answer)
        {
            // Takes the text of the first Ack element. When there is none, the failed match's
            // group value makes the result an empty string.
            return Regex.Match(answer, "<Ack>(.*)</Ack>").Groups[1].Value;
        }
    }


    /// <summary>
    /// SalesForce (024) in the site against the stand-in.
    /// </summary>
    public class SalesForceTests
    {
        private const string LEAD = "00Q000000000001AAA";

        /// <summary>
        /// xUnit makes a new instance of this class for each test, but Running is static and lazy,
        /// so the stub is started only once.
        /// </summary>
        private readonly SalesForceStandIn mStandIn = SalesForceStandIn.Running.Value;


        /// <summary>
        /// A started site whose web.config points the token endpoint at the tests' stand-in.
        /// </summary>
        private static SiteHost Site()
        {
            // The web folder lies two levels above the assembly's folder. Its web.config is read,
            // the token endpoint's port is changed from 8130 to 8131 (the stub's port), and the
            // edited text overrides web.config in the new host.
            string web = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SiteHost).Assembly.Location), "..", "..", "web"));
            string config = File.ReadAllText(Path.Combine(web, "web.config")).Replace("127.0.0.1:8130/", "127.0.0.1:8131/");
            var site = SiteHost.Create(new Dictionary<string, string> { { "web.config", config } });
            // This first request starts the application before any Eval or relayed post depends on
            // it.
            site.Request("GET", "/");
            return site;
        }


        /// <summary>
        /// Every new contact gets last name Smith and 5 employees, the baseline the assertions
        /// compare against. A null lead leaves the contact unlinked.
        /// </summary>
        private static int NewContact(string leadId)
        {
            var contact = new ContactInfo();
            contact.SetValue("ContactLastName", "Smith");
            contact.SetValue("ContactSalesForceLeadID", leadId);
            contact.SetValue("ContactCompanyEmployees", 5);
            contact.Insert();
            return contact.ContactID;
        }


        /// <summary>
        /// Last name, e-mail opt-out, last activity, employees and lead of the contact (of the lead LEAD when none is given).
        /// </summary>
        private static string Contact(ContactInfo contact = null)
        {
            contact = contact ?? ContactInfo.Provider.Get().WhereEquals("ContactSalesForceLeadID", LEAD).First();
            // Null values become empty strings, so empty columns leave runs of spaces. A fresh
            // contact gives "Smith", two empty fields and "5", that is "Smith   5 " followed by
            // the lead.
            return string.Join(" ", new[] { "ContactLastName", "ContactEmailOptOut", "ContactLastActivity", "ContactCompanyEmployees", "ContactSalesForceLeadID" }
                .Select(c => (contact.GetValue(c) is DateTime date) ? date.ToString("yyyy-MM-dd") : Convert.ToString(contact.GetValue(c))));
        }


        private static string Events(string source)
        {
            // Event codes of one source in EventID order, joined by commas; an empty log gives an
            // empty string.
            return string.Join(",", new EventLogProvider().GetObjectQuery().WhereEquals("Source", source).OrderBy("EventID").Select(e => e.EventCode));
        }


        [Fact]
        public void LeadChangedInSalesForceUpdatesTheLinkedContact()
        {
            var site = Site();
            site.Eval(() => NewContact(LEAD).ToString());

            string answer = mStandIn.ChangeLead(site, LEAD, "LastName=Doe&HasOptedOutOfEmail=true&LastActivityDate=2026-11-30&NumberOfEmployees=250");

            Assert.Equal("200 true", answer);
            // The last name stays Smith, while opt-out, last activity and employee count take the
            // lead's values.
            Assert.Equal("Smith True 2026-11-30 250 " + LEAD, site.Eval(() => Contact()));
        }


        [Fact]
        public void ForgedSessionUnlinkedLeadAndMissingCredentialsAreRefusedAndLogged()
        {
            var site = Site();
            site.Eval(() => NewContact(LEAD).ToString());
            // The session id in this envelope was never issued by the stub. The message is posted
            // straight to the handler rather than through the stub.
            string forged = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body><notifications xmlns=\"http://soap.sforce.com/2005/09/outbound\">"
                + "<OrganizationId>00D000000000001AAA</OrganizationId><SessionId>00D000000000001AAA!forged</SessionId><Notification><sObject><Id>" + LEAD
                + "</Id><NumberOfEmployees>1</NumberOfEmployees></sObject></Notification></notifications></soapenv:Body></soapenv:Envelope>";

            var forgedAnswer = site.Request("POST", "/SalesForceLeadOutboundMessage.ashx", body: forged, headers: new Dictionary<string, string> { { "Content-Type", "text/xml" } });
            string unlinked = mStandIn.ChangeLead(site, "00Q000000000009AAA", "NumberOfEmployees=7");
            // Clearing the credentials key means the third change arrives at a site with no
            // organization access.
            site.Run(() => SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSSalesForceCredentials", KeyValue = "" }));
            string noCredentials = mStandIn.ChangeLead(site, LEAD, "NumberOfEmployees=9");

            // All three refusals answer 500 with Ack false, and the contact keeps its baseline
            // values.
            Assert.Equal("500 false|500 false|500 false", forgedAnswer.Status + " " + SalesForceStandIn.Ack(forgedAnswer.Body) + "|" + unlinked + "|" + noCredentials);
            Assert.Equal("ValidateSession,ProcessRequestAsync,ProcessRequestAsync,ProcessRequestAsync", site.Eval(() => Events("LeadOutboundMessageHandler")));
            Assert.Equal("Smith   5 " + LEAD, site.Eval(() => Contact()));
        }


        [Fact]
        public void ConfigurationSessionProviderGivesASessionOrRefusesAndTheSingletonProviderMakesOneClient()
        {
            string result = Site().Eval(() =>
            {
                var provider = new ConfigurationSessionProvider();
                var session = provider.CreateSession();
                var clients = new SingletonScopeSalesForceClientProvider(provider);
                // Two calls on the singleton provider must return the very same client object.
                bool one = ReferenceEquals(clients.CreateClient(), clients.CreateClient());
                string organization = clients.CreateClient().GetUserInfo(session.AccessToken).organizationId;

                // Each call overwrites the credentials setting before calling CreateSession, so
                // the same provider answers according to the key's current value.
                Func<string, string> refused = credentials =>
                {
                    SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSSalesForceCredentials", KeyValue = credentials });
                    try
                    {
                        return provider.CreateSession().AccessToken;
                    }
                    catch (Exception ex)
                    {
                        return ex.GetType().Name + ": " + ex.Message;
                    }
                };
                // Encrypted and serialized like stored credentials, but the stub refuses this
                // refresh token, so the exception message carries its invalid_grant answer.
                var stolen = new OrganizationCredentials { ClientId = "cms", ClientSecret = "cms-secret", RefreshToken = "stolen" };

                return session.InstanceUrl + " " + one + " " + organization + "|" + refused(EncryptionHelper.EncryptData(OrganizationCredentials.Serialize(stolen))) + "|" + refused("");
            });

            Assert.Equal("http://127.0.0.1:8131 True 00D000000000001AAA|SalesForceException: SalesForce refused the refresh token: invalid_grant expired access/refresh token"
                + "|Exception: [ConfigurationSessionProvider.CreateSession]: SalesForce organization access is not enabled.", result);
        }


        [Fact]
        public void IntegerConverterWarnsOfLowPrecisionAndConvertersLogAWrongAttributeType()
        {
            string result = Site().Eval(() =>
            {
                var employees = new FormFieldInfo { Name = "ContactCompanyEmployees", DataType = "integer" };
                // Counts compatibility warnings for an integer attribute of the given precision
                // mapped to the integer field. Precision 9 gives one warning, 10 gives none.
                Func<int, int> warnings = precision => new IntegerAttributeValueConverter(
                    new EntityAttributeModel { Name = "NumberOfEmployees", Type = EntityAttributeValueType.Integer, IntegerPrecision = precision }, employees).GetCompatibilityWarnings().Count;

                var contact = ContactInfoProvider.GetContactInfo(NewContact(LEAD));
                var company = new EntityAttribute(new EntityAttributeModel { Name = "Company", Type = EntityAttributeValueType.String }, "ACME");
                // Both converters receive a String attribute. Each logs UNSUPPORTEDTYPE under the
                // source SalesForce and leaves the contact unchanged.
                new IntegerAttributeValueConverter(company.Model, employees).ConvertToBaseInfo(company, contact);
                new BooleanAttributeValueConverter(company.Model, new FormFieldInfo { Name = "ContactEmailOptOut", DataType = "boolean" }).ConvertToBaseInfo(company, contact);

                // ChangedColumns is joined with no separator before the employee count. With no
                // changed column the text reads "1 0 " + "" + "5".
                return warnings(9) + " " + warnings(10) + " " + string.Join(",", contact.ChangedColumns()) + contact.GetValue("ContactCompanyEmployees") + " " + Events("SalesForce");
            });

            Assert.Equal("1 0 5 UNSUPPORTEDTYPE,UNSUPPORTEDTYPE", result);
        }


        [Fact]
        public void AuthorizationSetupAnswersTheCallbackAndCredentialsRoundTrip()
        {
            var credentials = new OrganizationCredentials { ClientId = "id", ClientSecret = "secret", RefreshToken = "token", UserName = "user", OrganizationBaseUrl = "https://org", OrganizationName = "Org" };
            // Serialize followed by Deserialize must keep all six fields.
            var copy = OrganizationCredentials.Deserialize(OrganizationCredentials.Serialize(credentials));

            // With callback=cb, the handler answers with a call to cb that wraps the enabled flag.
            Assert.Equal("cb('{enabled:true}');", Site().Request("GET", "/SalesForceAuthorizationSetup.ashx", "callback=cb").Body);
            Assert.Equal("id secret token user https://org Org", string.Join(" ", copy.ClientId, copy.ClientSecret, copy.RefreshToken, copy.UserName, copy.OrganizationBaseUrl, copy.OrganizationName));
        }


        [Fact]
        public void MergedContactHandsItsLeadToTheSurvivingContact()
        {
            string result = Site().Eval(() =>
            {
                int merged = NewContact(LEAD), survivor = NewContact(null);
                var contact = ContactInfoProvider.GetContactInfo(merged);
                // Setting ContactMergedWithContactID and updating moves the lead ID from the
                // merged contact to the survivor. The merged contact's string therefore ends with
                // an empty lead.
                contact.SetValue("ContactMergedWithContactID", survivor);
                contact.Update();
                return Contact(ContactInfoProvider.GetContactInfo(merged)) + "|" + Contact(ContactInfoProvider.GetContactInfo(survivor));
            });

            Assert.Equal("Smith   5 |Smith   5 " + LEAD, result);
        }
    }
}
