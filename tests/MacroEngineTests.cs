/*
 * Tests pin down how MacroResolver treats macro text. A signed macro resolves only when its hash
 * matches what the signer produced on a host holding the installation secret. Plain unsigned
 * macros resolve. Unknown names, failing methods and broken expressions resolve to empty text.
 * Signing runs inside a host through Eval; without a host there is no secret, and signed macros
 * never pass the integrity check.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CMS.DataEngine;
using CMS.MacroEngine;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The macro engine's rules that the jobs rest on: signatures, unknown names and methods, nested and escaped forms.
    /// </summary>
    public class MacroEngineTests
    {
        [Fact]
        public void OnlyMacrosSignedWithTheInstallationSecretAreResolved()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                string signed = MacroSecurityProcessor.AddSecurityParameters("{%1+1%}", "|(user)administrator");
                // The expression changes after signing but keeps the old hash, so this macro must
                // resolve to empty text.
                string tampered = signed.Replace("1+1", "2+2");
                string forged = "{%1+1|(user)administrator|(hash)" + new string('0', 64) + "%}";
                var resolver = new MacroResolver();
                // The five bracketed parts give the expected result in order: signed gives 2;
                // tampered, forged and a user claim without a hash give nothing; the plain
                // unsigned macro gives 2.
                return resolver.ResolveMacros("[" + signed + "][" + tampered + "][" + forged + "][{%1+1|(user)administrator%}][{%1+1%}]");
            });

            Assert.Equal("[2][][][][2]", result);
        }


        [Fact]
        public void WithoutSecretNothingIsSignedAndSignedMacrosAreNotResolved()
        {
            // No host is created in this test, so no secret is available and signing throws.
            Assert.Throws<InvalidOperationException>(() => MacroSecurityProcessor.AddSecurityParameters("{%1+1%}", "|(user)administrator"));
            Assert.False(MacroSecurityProcessor.CheckMacroIntegrity("1+1|(user)administrator|(hash)abc"));
            Assert.Equal("", new MacroResolver().ResolveMacros("{%1+1|(user)administrator|(hash)abc%}"));
        }


        /// <summary>
        /// An unterminated string literal or a missing closing mark leaves the text as written,
        /// while a dangling operator or an unknown member still yields empty text.
        /// </summary>
        [Theory]
        [InlineData("a{%Nope%}b", "ab")]
        [InlineData("a{%Nope.Deeper[\"x\"]%}b", "ab")]
        [InlineData("a{%Nope()%}b", "ab")]
        [InlineData("a{%\"x\".Nope()%}b", "ab")]
        [InlineData("a{%1 +%}b", "ab")]
        [InlineData("a{%\"open%}b", "a{%\"open%}b")]
        [InlineData("a{%1+1", "a{%1+1")]
        [InlineData("a{#custom#}b", "ab")]
        public void UnknownNamesMethodsAndBrokenMacrosGiveEmptyText(string text, string expected)
        {
            Assert.Equal(expected, new MacroResolver().ResolveMacros(text));
        }


        /// <summary>
        /// Parameters follow a pipe. An escaped pipe stays inside the default value, and a macro
        /// nested in a default is resolved. A bare trailing part acts as the fallback, and a
        /// closing mark inside a string literal does not end the macro. Comparing strings with ==
        /// ignores case here.
        /// </summary>
        [Theory]
        [InlineData("{%Missing|(default)x\\|y%}", "x|y")]
        [InlineData("{%Missing|(default){%1+2%}%}", "3")]
        [InlineData("{%Missing|fallback%}", "fallback")]
        [InlineData("{%\"a%}b\"%}", "a%}b")]
        [InlineData("{%\"say \\\"hi\\\"\"%}", "say \"hi\"")]
        [InlineData("{%\"<b>\"|(encode)true%}", "&lt;b&gt;")]
        [InlineData("{%2*3 == 6 && !(1 > 2)%}", "true")]
        [InlineData("{%\"A\" == \"a\"%}", "true")]
        public void NestedEscapedAndParameterFormsResolve(string text, string expected)
        {
            Assert.Equal(expected, new MacroResolver().ResolveMacros(text));
        }
    }
}
