// Stand-in for the Translations.com SOAP services (SessionService2, ProjectService2, DocumentService2,
// SubmissionService2, TargetService2), which can't be had here: a HttpListener on 127.0.0.1 taking
// SOAP 1.1 posts at /services/<Service>. It holds the user's projects and the submitted documents;
// starting a submission translates each document into its target locales with Debian's apertium.
// Environment: TRANSLATIONSCOM_PORT (8111), TRANSLATIONSCOM_USER (cms), TRANSLATIONSCOM_PASSWORD
// (cms-password), TRANSLATIONSCOM_PROJECTS (names of the user's projects, comma-separated; "Website").
// Each call is written to stdout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace CMS.Stubs
{
    public static class TranslationsCom
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Impl = "http://impl.services2.service.ws.projectdirector.gs4tr.org";
        private static readonly XNamespace Dto = "http://dto.model.projectdirector.gs4tr.org/xsd";

        /// <summary>
        /// Submitted document: its submission, project, locales, resource name and text.
        /// </summary>
        private class Doc
        {
            public string Ticket, Submission, Project, SourceLocale, Name, Text;
            public string[] TargetLocales;
        }

        /// <summary>
        /// Translation of a document into a locale.
        /// </summary>
        private class Target
        {
            public string Ticket, Locale, Text;
            public Doc Doc;
            public bool Canceled, Delivered;
        }

        private static readonly object Lock = new object();
        private static readonly HashSet<string> Sessions = new HashSet<string>();
        private static readonly Dictionary<string, string> Projects = new Dictionary<string, string>();
        private static readonly List<Doc> Docs = new List<Doc>();
        private static readonly List<Target> Targets = new List<Target>();

        private static string Setting(string name, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }


        public static void Main()
        {
            foreach (string name in Setting("TRANSLATIONSCOM_PROJECTS", "Website").Split(','))
            {
                Projects[NewTicket()] = name.Trim();
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Setting("TRANSLATIONSCOM_PORT", "8111") + "/services/");
            listener.Start();
            Console.WriteLine("Translations.com stand-in on " + listener.Prefixes.First());
            while (true)
            {
                var context = listener.GetContext();
                System.Threading.ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }


        private static void Handle(HttpListenerContext context)
        {
            XElement call = null;
            object result;
            int status = 200;
            try
            {
                call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                Console.WriteLine(context.Request.Url.AbsolutePath + " " + call.Name.LocalName);
                lock (Lock)
                {
                    result = Call(context.Request.Url.Segments.Last(), call.Name.LocalName, call);
                }
            }
            catch (Exception ex)
            {
                status = 500;
                result = new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Server"), new XElement("faultstring", ex.Message));
            }

            var body = (status == 200) ? new XElement(Impl + (call.Name.LocalName + "Response"), Return(result)) : (XElement)result;
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XElement(Soap + "Body", body));
            byte[] bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }


        /// <summary>
        /// The "return" elements of the result: one for a value, one per item of a list.
        /// </summary>
        private static IEnumerable<XElement> Return(object result)
        {
            var items = (result as IEnumerable<object[]>) ?? new[] { (object[])result };
            return items.Select(content => new XElement(Impl + "return", content));
        }


        private static object Call(string service, string operation, XElement call)
        {
            Func<string, string> arg = name => (string)call.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            Func<string, string[]> args = name => call.Elements().Where(e => e.Name.LocalName == name).Select(e => e.Value).ToArray();

            if (service == "SessionService2" && operation == "login")
            {
                if (arg("username") != Setting("TRANSLATIONSCOM_USER", "cms") || arg("password") != Setting("TRANSLATIONSCOM_PASSWORD", "cms-password"))
                {
                    throw new Exception("Invalid username or password");
                }
                string userId = NewTicket();
                Sessions.Add(userId);
                return new object[] { userId };
            }
            if (!Sessions.Contains(arg("userId") ?? ""))
            {
                throw new Exception("Invalid or expired user session");
            }

            switch (service + "." + operation)
            {
                case "SessionService2.logout":
                    Sessions.Remove(arg("userId"));
                    return new object[] { "OK" };

                case "ProjectService2.getUserProjects":
                    return Projects.Select(p => new object[] { new XElement(Dto + "ticket", p.Key) }).ToList();

                case "ProjectService2.findByTicket":
                    return new object[] { new XElement(Dto + "ticket", Projects.ContainsKey(arg("ticket")) ? arg("ticket") : Fail("No such project")) };

                case "DocumentService2.submitDocumentWithTextResource":
                case "DocumentService2.submitDocumentWithBinaryResource":
                    var info = call.Elements().First(e => e.Name.LocalName == "documentInfo");
                    var doc = new Doc
                    {
                        Ticket = NewTicket(),
                        Project = (string)info.Element(Dto + "projectTicket"),
                        Submission = (string)info.Element(Dto + "submissionTicket"),
                        SourceLocale = (string)info.Element(Dto + "sourceLocale"),
                        TargetLocales = info.Elements(Dto + "targetLocales").Select(e => e.Value).ToArray(),
                        Name = (string)call.Elements().First(e => e.Name.LocalName == "resourceInfo").Element(Dto + "name"),
                        Text = operation.Contains("Text") ? arg("data") : Encoding.UTF8.GetString(Convert.FromBase64String(arg("data")))
                    };
                    if (!Projects.ContainsKey(doc.Project ?? ""))
                    {
                        Fail("No such project");
                    }
                    doc.Submission = string.IsNullOrEmpty(doc.Submission) ? NewTicket() : doc.Submission;
                    Docs.Add(doc);
                    return new object[] { new XElement(Dto + "ticket", doc.Ticket), new XElement(Dto + "submissionTicket", doc.Submission) };

                case "SubmissionService2.startSubmission":
                    string submission = arg("submissionId");
                    var docs = Docs.Where(d => d.Submission == submission).ToList();
                    if (docs.Count == 0 || Targets.Any(t => t.Doc.Submission == submission))
                    {
                        Fail("No such submission to start");
                    }
                    foreach (var d in docs)
                    {
                        foreach (string locale in d.TargetLocales)
                        {
                            // The targets are translated and can be completed as soon as the
                            // submission starts; on the real service, targets are completed only
                            // after the translation work is done.
                            string text = Tools.Translate(d.Text, d.SourceLocale, locale);
                            Targets.Add(new Target { Ticket = NewTicket(), Locale = locale, Doc = d, Text = text, Canceled = (text == null) });
                        }
                    }
                    return new object[] { submission };

                case "TargetService2.cancelTarget":
                    FindTarget(arg("targetId")).Canceled = true;
                    return new object[] { arg("targetId") };

                case "TargetService2.getCompletedTargetsBySubmissions":
                case "TargetService2.getCompletedTargetsByProjects":
                case "TargetService2.getCompletedTargetsByDocuments":
                case "TargetService2.getCanceledTargetsBySubmissions":
                case "TargetService2.getCanceledTargetsByProjects":
                case "TargetService2.getCanceledTargetsByDocuments":
                    string by = operation.Substring(operation.IndexOf("By") + 2);
                    var tickets = args(by.Substring(0, by.Length - 1).ToLowerInvariant() + "Tickets");
                    bool canceled = operation.StartsWith("getCanceled");
                    return Targets.Where(t => t.Canceled == canceled && !t.Delivered
                            && tickets.Contains(by == "Submissions" ? t.Doc.Submission : (by == "Projects" ? t.Doc.Project : t.Doc.Ticket)))
                        .Take(int.Parse(arg("maxResults")))
                        .Select(t => new object[] { new XElement(Dto + "ticket", t.Ticket), new XElement(Dto + "targetLocale", t.Locale) }).ToList();

                case "TargetService2.findByTicket":
                    var found = FindTarget(arg("ticket"));
                    return new object[] { new XElement(Dto + "ticket", found.Ticket), new XElement(Dto + "targetLocale", found.Locale) };

                case "TargetService2.downloadTargetResource":
                    var target = FindTarget(arg("targetId"));
                    if (target.Canceled)
                    {
                        Fail("The target is canceled");
                    }
                    return new object[] { new XElement(Dto + "data", Convert.ToBase64String(Encoding.UTF8.GetBytes(target.Text))),
                        new XElement(Dto + "resourceInfo", new XElement(Dto + "name", target.Doc.Name)) };

                case "TargetService2.sendDownloadConfirmation":
                    FindTarget(arg("targetId")).Delivered = true;
                    return new object[] { arg("targetId") };
            }
            throw new Exception("Operation " + operation + " of " + service + " is not supported");
        }


        private static Target FindTarget(string ticket)
        {
            return Targets.FirstOrDefault(t => t.Ticket == ticket) ?? (Target)Fail("No such target");
        }


        private static object Fail(string message)
        {
            throw new Exception(message);
        }


        private static string NewTicket()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
