/*
 * Starts two service processes under mono on ports 8112 and 8113, points a site's web.config at
 * them, and checks the site's BingTranslatorService and TranslationsCom SOAP clients against them.
 * TranslationStandIns.Running starts the processes once, for the first test instance that reads
 * it, and gathers every line they print. Tests compare counts of the OAuth2-13 line before and
 * after a call to see how many token requests were made. Each test builds its own site with
 * Site(). The translator tests set the site keys through Translator() before using a service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;

using CMS.EventLog;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.TranslationServices;
using CMS.TranslationServices.TranslationsComDocumentService;
using CMS.TranslationServices.TranslationsComProjectService;
using CMS.TranslationServices.TranslationsComSessionService;
using CMS.TranslationServices.TranslationsComSubmissionService;
using CMS.TranslationServices.TranslationsComTargetService;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The stand-ins of the translation services (stubs/MicrosoftTranslator, stubs/TranslationsCom) on the tests' ports
    /// 8112 and 8113, with access tokens valid for 2 seconds; the lines they write are kept.
    /// </summary>
    public class TranslationStandIns
    {
        /// <summary>
        /// The stand-ins, started at the first use and stopped when the tests end.
        /// </summary>
        public static readonly Lazy<TranslationStandIns> Running = new Lazy<TranslationStandIns>(() => new TranslationStandIns());


        /// <summary>
        /// Killed on process exit by the handler added in the constructor.
        /// </summary>
        private readonly List<Process> mProcesses = new List<Process>();
        /// <summary>
        /// Filled from the output callbacks on another thread, so writes and Count both lock this
        /// list.
        /// </summary>
        public readonly List<string> Lines = new List<string>();

        private TranslationStandIns()
        {
            // Nothing else stops the processes, so without this handler they would keep running
            // after the test process ends.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => mProcesses.ForEach(p => p.Kill());
            Start("MicrosoftTranslatorStub.exe", "MSTRANSLATOR_PORT", "8112");
            Start("TranslationsComStub.exe", "TRANSLATIONSCOM_PORT", "8113");
        }

        private void Start(string exe, string portVariable, string port)
        {
            var info = new ProcessStartInfo("mono", Path.Combine(Path.GetDirectoryName(typeof(TranslationStandIns).Assembly.Location), exe))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Each process reads its port from its own variable. Both get a token lifetime of 2
            // seconds, which the token-renewal test relies on.
            info.EnvironmentVariables[portVariable] = port;
            info.EnvironmentVariables["MSTRANSLATOR_TOKEN_SECONDS"] = "2";
            var process = Process.Start(info);
            mProcesses.Add(process);
            var started = new ManualResetEvent(false);
            // The first output line marks the process as up. Start returns after that line or
            // after 30 seconds, whichever comes first, and carries on either way.
            process.OutputDataReceived += (sender, e) => { lock (Lines) { Lines.Add(e.Data); } started.Set(); };
            process.BeginOutputReadLine();
            started.WaitOne(TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// Number of lines written so far that contain the text.
        /// </summary>
        public int Count(string text)
        {
            lock (Lines)
            {
                // Skips null lines, which the callback receives when the output ends.
                return Lines.Count(l => (l != null) && l.Contains(text));
            }
        }
    }


    /// <summary>
    /// Machine translation (BingTranslatorService) and the Translations.com SOAP clients (020) in the site,
    /// against the stand-ins.
    /// </summary>
    public class TranslationServicesTests
    {
        /// <summary>
        /// Reading Value starts the processes before the first test of this class runs. Later
        /// instances reuse them and their collected lines.
        /// </summary>
        private readonly TranslationStandIns mStandIns = TranslationStandIns.Running.Value;


        /// <summary>
        /// A site whose web.config points the services at the tests' stand-ins.
        /// </summary>
        private static SiteHost Site()
        {
            string web = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SiteHost).Assembly.Location), "..", "..", "web"));
            // Addresses on ports 8110 and 8111 become 8112 and 8113. SiteHost.Create writes extra
            // files after copying web/, so this web.config replaces the copied one.
            string config = File.ReadAllText(Path.Combine(web, "web.config")).Replace("127.0.0.1:8110/", "127.0.0.1:8112/").Replace("127.0.0.1:8111/", "127.0.0.1:8113/");
            return SiteHost.Create(new Dictionary<string, string> { { "web.config", config } });
        }


        /// <summary>
        /// Sets the translator's site keys of the site Default and returns its service.
        /// </summary>
        private static BingTranslatorService Translator(string clientSecret)
        {
            // Both keys are stored with the SiteID of Default, making them site keys, and the
            // service is built for that same site name.
            int siteId = SiteInfoProvider.GetSiteID("Default");
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSMSTranslatorClientID", KeyValue = "cms", SiteID = siteId });
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSMSTranslatorClientSecret", KeyValue = clientSecret, SiteID = siteId });
            return new BingTranslatorService { SiteName = "Default" };
        }


        private static string Events(string source)
        {
            // Returns the event codes of one source in the order they were logged, joined with
            // commas; for example, one refused token request gives "Token".
            return string.Join(",", new EventLogProvider().GetObjectQuery().WhereEquals("Source", source).OrderBy("EventID").Select(e => e.EventCode));
        }


        [Fact]
        public void BingTranslatorTranslatesDetectsAndSpeaksForTheSite()
        {
            string result = Site().Eval(() =>
            {
                var service = Translator("cms-secret");
                var wav = new MemoryStream();
                // Copies the spoken audio out. Bytes 0–3 must read RIFF and bytes 8–11 WAVE, the
                // header of a WAV file.
                service.Speak("Hello", "en-us").CopyTo(wav);
                return service.Translate("The house is big", "en", "es") + "|" + service.Detect("La casa es muy grande y tiene un jardín")
                    + "|" + Encoding.ASCII.GetString(wav.ToArray(), 0, 4) + Encoding.ASCII.GetString(wav.ToArray(), 8, 4) + "|" + service.IsAvailable();
            });

            Assert.Equal("La casa es grande|es|RIFFWAVE|True", result);
        }


        [Fact]
        public void BingTranslatorIsUnavailableWithAWrongSecretAndWithoutKeysAsksNothing()
        {
            var host = Site();
            // Earlier tests share the processes and their output, so the count taken here is the
            // baseline.
            int tokens = mStandIns.Count("OAuth2-13");

            // No keys: no token request
            Assert.Equal("False", host.Eval(() => new BingTranslatorService { SiteName = "Default" }.IsAvailable().ToString()));
            // A site without the client keys must report unavailable without asking for a token,
            // so the count stays the same.
            Assert.Equal(tokens, mStandIns.Count("OAuth2-13"));

            // A wrong secret is refused by the token endpoint, and logged
            Assert.Equal("False Token", host.Eval(() => Translator("wrong").IsAvailable() + " " + Events("BingTranslatorService")));
            // The wrong secret costs exactly one token request, and the failure is logged under
            // BingTranslatorService with code Token.
            Assert.Equal(tokens + 1, mStandIns.Count("OAuth2-13"));
        }


        [Fact]
        public void BingTranslatorReturnsTheSourceOfAnUnsupportedPairAndRenewsAnExpiredToken()
        {
            var host = Site();
            int tokens = mStandIns.Count("OAuth2-13");

            string result = host.Eval(() =>
            {
                var service = Translator("cms-secret");
                // An unsupported pair returns the source text unchanged and logs a Translate event
                // under source BingTranslator.
                string unsupported = service.Translate("The house is big", "en", "ja") + " " + Events("BingTranslator");

                // The token lives 2 seconds; an expired one is fetched again
                Thread.Sleep(2100);
                // Sleeping 2.1 seconds outlasts the 2-second token, so this call must fetch a new
                // token and still translate.
                return unsupported + "|" + service.Translate("The house is big", "en", "es");
            });

            Assert.Equal("The house is big Translate|La casa es grande", result);
            // At least a second token (a slow machine may outlive a 2-second token within one call too)
            Assert.True(mStandIns.Count("OAuth2-13") >= tokens + 2);
        }


        [Fact]
        public void TranslationsComSubmissionIsTranslatedDownloadedAndConfirmed()
        {
            string result = Site().Eval(() =>
            {
                // login returns the session ID that each later call takes as its last argument.
                string userId = new SessionService2PortTypeClient().login("cms", "cms-password");
                var project = new ProjectService2PortTypeClient().getUserProjects(false, userId).Single();
                var document = new DocumentService2PortTypeClient().submitDocumentWithTextResource(
                    new CMS.TranslationServices.TranslationsComDocumentService.DocumentInfo { projectTicket = project.ticket, sourceLocale = "en-US", targetLocales = new[] { "es-ES" } },
                    new CMS.TranslationServices.TranslationsComDocumentService.ResourceInfo { name = "page.txt" }, "The house is big", userId);
                new SubmissionService2PortTypeClient().startSubmission(document.submissionTicket, new SubmissionInfo(), userId);

                var targets = new TargetService2PortTypeClient();
                // Asks for up to 10 completed targets of the submission. Single requires exactly
                // one, the es-ES target.
                var target = targets.getCompletedTargetsBySubmissions(new[] { document.submissionTicket }, 10, userId).Single();
                var item = targets.downloadTargetResource(target.ticket, userId);
                // After the download is confirmed, the target no longer counts as completed. The
                // repeated query must then return null or an empty array, and either one counts as
                // 0.
                targets.sendDownloadConfirmation(target.ticket, userId);

                return target.targetLocale + " " + item.resourceInfo.name + " " + Encoding.UTF8.GetString(item.data) + " "
                    + (targets.getCompletedTargetsBySubmissions(new[] { document.submissionTicket }, 10, userId) ?? new Target[0]).Length;
            });

            Assert.Equal("es-ES page.txt La casa es grande 0", result);
        }


        [Fact]
        public void TranslationsComFaultsOnAWrongPasswordAndAfterLogout()
        {
            string result = Site().Eval(() =>
            {
                var session = new SessionService2PortTypeClient();
                var faults = new List<string>();
                try
                {
                    // A wrong password must raise a FaultException, and its message is collected.
                    session.login("cms", "wrong");
                }
                catch (FaultException ex)
                {
                    faults.Add(ex.Message);
                }

                string userId = session.login("cms", "cms-password");
                var projects = new ProjectService2PortTypeClient();
                int count = projects.getUserProjects(false, userId).Length;
                // After logout, the same session ID must be refused with a second fault. The
                // expected text lists the login fault first.
                session.logout(userId);
                try
                {
                    projects.getUserProjects(false, userId);
                }
                catch (FaultException ex)
                {
                    faults.Add(ex.Message);
                }
                return count + " " + string.Join(", ", faults);
            });

            Assert.Equal("1 Invalid username or password, Invalid or expired user session", result);
        }
    }
}
