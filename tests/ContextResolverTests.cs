using System;
using System.Collections.Generic;
using System.IO;

using CMS.CMSHelper;
using CMS.MacroEngine;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 001 ContextResolver: context macros and the CMS macro methods in a request of the site over a
    /// fresh database, the signature check, and its path forms.
    /// </summary>
    public class ContextResolverTests
    {
        private const string Text = "{%CurrentUser.UserName%}|{%CurrentSite.SiteName%}|{&./x&}|{%CurrentUser.IsInRole(\"Editors\")%}|{%QueryString[\"q\"]%}";

        private const string ResolvePage = "<%@ Page Language=\"C#\" %><%= CMS.CMSHelper.ContextResolver.GetInstance().ResolveMacros(Request.QueryString[\"text\"]) %>";


        [Theory]
        [InlineData(null, "public|Default|/resolve/x|false|x")]
        [InlineData("editor", "editor|Default|/resolve/x|true|x")]
        public void ResolvesContextMacrosAndCMSMethodsInARequest(string signedIn, string expected)
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "resolve.aspx", ResolvePage } });
            var headers = new Dictionary<string, string>();
            if (signedIn != null)
            {
                headers["Cookie"] = host.Eval(new CMSHelperTests.CookieMaker { UserName = signedIn }.Make);
            }

            var response = host.Request("GET", "/resolve.aspx", "q=x&text=" + Uri.EscapeDataString(Text), null, headers);

            Assert.Equal(expected, System.Text.RegularExpressions.Regex.Replace(response.Body, "(?s).*<title>(.*?)</title>.*", "$1"));
        }


        [Fact]
        public void MacroFailingTheSecurityCheckIsNotResolved()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "resolve.aspx", ResolvePage } });
            string signed = host.Eval(() => MacroSecurityProcessor.AddSecurityParameters("{%CurrentSite.SiteName%}", "|(user)administrator"));
            string forged = "{%CurrentSite.SiteName|(user)administrator|(hash)000%}";

            var response = host.Request("GET", "/resolve.aspx", "text=" + Uri.EscapeDataString("[" + signed + "][" + forged + "]"));

            Assert.Equal("[Default][]", response.Body);
        }


        /// <summary>
        /// Path forms against the document path "/a/b_c/d": relative parts, and levels counted from the
        /// start or (negative) from the end, escaped for LIKE; out of range gives nothing, above 20 stays.
        /// </summary>
        [Theory]
        [InlineData("..", "/a/b_c")]
        [InlineData("../../x", "/a/x")]
        [InlineData("./e", "/a/b_c/d/e")]
        [InlineData("/{1}/z", "/b[_]c/z")]
        [InlineData("/{-1}", "/d")]
        [InlineData("/{5}", "/")]
        [InlineData("/{25}", "/{25}")]
        [InlineData("", "/a/b_c/d")]
        public void PathFormsResolveAgainstTheDocumentPath(string format, string expected)
        {
            var resolver = ContextResolver.GetInstance();
            resolver.CurrentPath = "/a/b_c/d";

            Assert.Equal(expected, resolver.ResolvePath(format));
        }
    }
}
