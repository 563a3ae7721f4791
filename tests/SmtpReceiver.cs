/*
 * Gives tests a real SMTP endpoint and a way to set settings keys. SmtpReceiver picks a free
 * loopback port and starts Python's aiosmtpd with the Mailbox handler storing mails under Dir. It
 * waits until the port accepts connections and kills the process on Dispose. Mails polls the
 * mailbox's new folder and turns each file into one line through a Python email parser. Keys
 * passes name-value pairs into the site's domain and stores them as global settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using CMS.SettingsProvider;

namespace CMS.Tests
{
    /// <summary>
    /// Debian's aiosmtpd SMTP receiver on a free port of 127.0.0.1 for a test; each mail a file in Dir/new.
    /// </summary>
    public sealed class SmtpReceiver : IDisposable
    {
        public readonly int Port = FreePort();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cmsmail-" + Guid.NewGuid().ToString("N"));
        private readonly Process mProcess;


        public SmtpReceiver()
        {
            // Polls the port up to 100 times, 100 ms apart, and returns at the first connection
            // that succeeds.
            mProcess = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox " + Dir) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }


        /// <summary>
        /// A port nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            // Port 0 lets the system pick an unused port, which is read back before the listener
            // is stopped.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }


        /// <summary>
        /// Waits for the count of mails and returns them as "to|subject|body", sorted.
        /// </summary>
        public string[] Mails(int count)
        {
            string dir = Path.Combine(Dir, "new");
            // Waits up to 300 × 100 ms for the folder to hold at least count files. The extra 300
            // ms after the loop gives the last file time to be written.
            for (int i = 0; (i < 300) && (!Directory.Exists(dir) || Directory.GetFiles(dir).Length < count); i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(300);
            // A missing folder yields an empty array. The parsed lines are sorted, so the order in
            // which mails arrived does not matter.
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Parse).OrderBy(m => m).ToArray() : new string[0];
        }


        private static string Parse(string file)
        {
            // The body is the HTML part when present, otherwise the plain part, trimmed. A mail
            // with neither gives an empty text after the second bar.
            var psi = new ProcessStartInfo("/usr/bin/python3", "-c \"import email,email.policy,sys; m=email.message_from_binary_file(open(sys.argv[1],'rb'),policy=email.policy.default); b=m.get_body(('html','plain')); sys.stdout.buffer.write(('%s|%s|%s' % (m['to'], m['subject'], b.get_content().strip() if b else '')).encode('utf-8'))\" " + file)
            { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 };
            using (var p = Process.Start(psi))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }


        public void Dispose()
        {
            try
            {
                // Kill throws InvalidOperationException when the process has already exited, and
                // that case is ignored.
                mProcess.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }


    /// <summary>
    /// Sets global settings keys in the site's domain.
    /// </summary>
    [Serializable]
    public class Keys
    {
        public string[] NameValues;

        public static void Set(SiteHost host, params string[] nameValues)
        {
            // The array is wrapped in a serializable Keys so that Run executes in the site's
            // domain.
            host.Run(new Keys { NameValues = nameValues }.Run);
        }

        public void Run()
        {
            // Entries alternate name and value, with the name at i and the value at i + 1, so the
            // count has to be even.
            for (int i = 0; i < NameValues.Length; i += 2)
            {
                SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = NameValues[i], KeyValue = NameValues[i + 1] });
            }
        }
    }
}
