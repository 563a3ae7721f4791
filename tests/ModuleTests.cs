/*
 * Registers a module through the assembly attribute and declares an older-style loader with two
 * loader attributes. Each records its lifecycle calls in the shared SiteHost.Seen list under a
 * lock. The test makes one request to start the host, runs the module's command inside the host,
 * then reads the recorded calls to see which attributes were initialized.
 */
using System.Collections.Generic;
using System.Linq;

using CMS;
using CMS.Base;
using CMS.Core;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.Tests;

using Xunit;

[assembly: RegisterModule(typeof(EchoModule))]

namespace CMS.Tests
{
    /// <summary>
    /// Module registered by the assembly attribute, with a command.
    /// </summary>
    public class EchoModule : Module
    {
        public EchoModule()
            : base(new ModuleMetadata("CMS.Tests.Echo"))
        {
        }

        protected override void RegisterCommands()
        {
            base.RegisterCommands();
            // The handler receives the argument array and echoes its first element, so a call with
            // hi returns echo hi.
            RegisterCommand("Echo", parameters => "echo " + parameters[0]);
        }

        protected override void OnInit()
        {
            lock (SiteHost.Seen) SiteHost.Seen.Add("EchoModule.OnInit");
        }
    }


    /// <summary>
    /// Custom code loader of the older kind, with its loader attributes.
    /// </summary>
    [LoaderAttributeProbe("loaded")]
    [LoaderAttributeProbe("skipped", "CMS.NotThere")]
    public class ProbeLoader : CMSModuleLoaderBase
    {
        public ProbeLoader()
            : base("CMS.Tests.ProbeLoader")
        {
        }
    }


    public class LoaderAttributeProbe : CMSLoaderAttribute
    {
        private readonly string mName;

        public LoaderAttributeProbe(string name, string requiredModule = null)
        {
            mName = name;
            // A null list means the attribute requires no module; otherwise it names the single
            // module it depends on.
            RequiredModules = (requiredModule != null) ? new[] { requiredModule } : null;
        }

        public override void PreInit()
        {
            lock (SiteHost.Seen) SiteHost.Seen.Add("PreInit " + mName);
        }

        public override void Init()
        {
            lock (SiteHost.Seen) SiteHost.Seen.Add("Init " + mName);
        }
    }


    public class ModuleTests
    {
        [Fact]
        public void StartLoadsModulesAndRunsTheirCommands()
        {
            var host = SiteHost.Create();
            // The first request starts the application, and the assertions below need that to have
            // happened first.
            host.Request("GET", "/");

            // The module name is passed in lowercase, but it still reaches the module registered
            // as CMS.Tests.Echo.
            Assert.Equal("echo hi", host.Eval(() => (string)ModuleEntry.ProcessModuleCommand("cms.tests.echo", "Echo", new object[] { "hi" })));
            // The module named by the second attribute is confirmed absent, which is the condition
            // under which that attribute's Init is not run.
            Assert.Equal("True False", host.Eval(() => ModuleEntryManager.IsModuleLoaded("CMS.Tests.ProbeLoader") + " " + ModuleEntryManager.IsModuleLoaded("CMS.NotThere")));

            var seen = host.GetSeen();
            Assert.Contains("EchoModule.OnInit", seen);
            // Every loader attribute is pre-initialized; one whose required module is missing is not initialized
            Assert.Equal(new[] { "Init loaded", "PreInit loaded", "PreInit skipped" }, seen.Where(s => s.Contains("loaded") || s.Contains("skipped")).OrderBy(s => s));
        }
    }
}
