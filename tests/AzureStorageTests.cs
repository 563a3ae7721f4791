/*
 * Runs integration tests against a local Azure storage emulator. When nothing listens on queue
 * port 8161, the constructor starts Azurite, and Dispose kills it only if this instance started
 * it. Each test builds a site host and reads the storage connection string from the site's own app
 * settings through Account. One test waits for the web farm updater to put a notification on the
 * webfarmnotifications queue. The other calls blob property extensions by reflection and compares
 * their times with the SDK's local times.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.WebFarmSync;
using Microsoft.Azure.Storage;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage.Queue;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Azure storage (026) on the emulator azurite (npm, in .azurite/) at the ports of web.config: the web farm
    /// notifies the servers through the queue webfarmnotifications; a blob's times in local time.
    /// </summary>
    public sealed class AzureStorageTests : IDisposable
    {
        /// <summary>
        /// Null when an emulator was already listening, so Dispose then leaves that emulator
        /// running.
        /// </summary>
        private readonly Process mAzurite;


        public AzureStorageTests()
        {
            if (!Listening())
            {
                // The path is resolved two directories above the test assembly, so the tests
                // depend on that build output layout.
                string azurite = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(AzureStorageTests).Assembly.Location), "..", "..", ".azurite", "node_modules", ".bin", "azurite"));
                // In-memory persistence means every emulator started here begins empty, and the
                // ports must match the connection string in the site's web.config.
                mAzurite = Process.Start(new ProcessStartInfo(azurite, "--silent --inMemoryPersistence --skipApiVersionCheck --loose --blobHost 127.0.0.1 --blobPort 8160 --queueHost 127.0.0.1 --queuePort 8161 --tableHost 127.0.0.1 --tablePort 8162") { UseShellExecute = false, RedirectStandardOutput = true });
                // Polls up to 100 times at 100 ms, about ten seconds, then goes on even if the
                // port never opened, so a slow start shows up as a storage error inside a test.
                for (int i = 0; (i < 100) && !Listening(); i++)
                {
                    Thread.Sleep(100);
                }
            }
        }


        private static bool Listening()
        {
            try
            {
                // Only the queue port is probed, and the blob and table ports are assumed to be up
                // whenever it is.
                using (new TcpClient("127.0.0.1", 8161))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }


        public void Dispose()
        {
            if (mAzurite != null)
            {
                mAzurite.Kill();
                // Waiting for exit keeps the next constructor from finding the old process still
                // holding port 8161.
                mAzurite.WaitForExit();
            }
        }


        private static CloudStorageAccount Account(SiteHost host)
        {
            // Evaluated inside the host so the value comes from the site's configuration,
            // including a web.config replaced by the test.
            return CloudStorageAccount.Parse(host.Eval(() => SettingsHelper.AppSettings["CMSAzureStorageConnectionString"]));
        }


        /// <summary>
        /// Runs inside the site host: it enables the web farm setting, registers two enabled
        /// servers, makes A the current server and then notifies the servers, which the configured
        /// updater class turns into queue traffic.
        /// </summary>
        private static void NotifyFarm()
        {
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSWebFarmEnabled", KeyValue = "True" });
            foreach (string name in new[] { "A", "B" })
            {
                WebFarmServerInfoProvider.SetWebFarmServerInfo(new WebFarmServerInfo { ServerName = name, ServerDisplayName = name, ServerURL = "http://127.0.0.1:8169/" + name, ServerEnabled = true });
            }
            CMS.Base.SystemContext.ServerName = "A";
            WebSyncHelper.NotifyServers(true);
        }


        [Fact]
        public void QueueUpdaterPutsTheNotificationOnTheQueue()
        {
            // If web.config no longer holds this exact empty setting, Replace changes nothing, and
            // the test then waits out its loop and fails on a null message.
            string config = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(AzureStorageTests).Assembly.Location), "..", "..", "web", "web.config"))
                .Replace("<add key=\"CMSWebFarmUpdaterClass\" value=\"\" />", "<add key=\"CMSWebFarmUpdaterClass\" value=\"CMS.AzureStorage.QueueWebFarmUpdater\" />");
            var host = SiteHost.Create(new Dictionary<string, string> { { "web.config", config } });
            var queue = Account(host).CreateCloudQueueClient().GetQueueReference("webfarmnotifications");
            // Starting without the queue ensures any message found afterwards was written by this
            // notification.
            queue.DeleteIfExists();

            // The one-second margin lets a timestamp written with coarser precision than
            // DateTime.UtcNow still fall in range.
            DateTime before = DateTime.UtcNow.AddSeconds(-1);
            host.Run(NotifyFarm);
            CloudQueueMessage message = null;
            // Polls for up to five seconds (50 × 100 ms), checking Exists first because the queue
            // may not exist until the updater creates it.
            for (int i = 0; (i < 50) && (message == null); i++)
            {
                Thread.Sleep(100);
                message = queue.Exists() ? queue.GetMessage() : null;
            }

            Assert.NotNull(message);
            Assert.InRange(DateTime.Parse(message.AsString), before, DateTime.UtcNow);
        }


        [Fact]
        public void BlobTimesAreInLocalTime()
        {
            var host = SiteHost.Create();
            var container = Account(host).CreateCloudBlobClient().GetContainerReference("times");
            container.CreateIfNotExists();
            var blob = container.GetBlockBlobReference("a.txt");
            blob.UploadText("a");
            blob.FetchAttributes();

            // The extension class is reached by reflection through the assembly that also holds
            // WebSyncHelper.
            var extensions = typeof(WebSyncHelper).Assembly.GetType("CMS.AzureStorage.BlobPropertiesExtensions");
            // Each extension is invoked as a static method with the blob's fetched properties as
            // its only argument, which is why FetchAttributes must run first.
            Func<string, DateTime> call = name => (DateTime)extensions.GetMethod(name).Invoke(null, new object[] { blob.Properties });
            Assert.Equal(blob.Properties.LastModified.Value.LocalDateTime, call("GetLastModified"));
            Assert.Equal(blob.Properties.Created.Value.LocalDateTime, call("GetCreated"));
            // Kind is checked on its own because DateTime equality compares ticks only and ignores
            // Kind.
            Assert.Equal(DateTimeKind.Local, call("GetCreated").Kind);
        }
    }
}
