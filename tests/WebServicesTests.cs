/*
 * Resolves macros in two ways: inside a hosted page request, where the service resolver sees the
 * request's query string and cookies, and directly, where WhereItemInPath turns a path into an SQL
 * IN condition of all its prefixes.
 */
using System.Collections.Generic;

using CMS.DataEngine;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The web services' resolver reads the query string and the cookies of the request; WhereItemInPath builds its IN condition.
    /// </summary>
    public class WebServicesTests
    {
        [Fact]
        public void ServiceResolverReadsQueryStringAndCookiesOfTheRequest()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "svc.aspx", "<%@ Page Language=\"C#\" %><%= new CMS.WebServices.ServiceResolver().ResolveMacros(\"{%QueryString.id%}|{%Cookies[\\\"c\\\"]%}|{?id?}|{@c@}|{%QueryString.none%}\") %>" }
            });

            // The query value id=5 and the cookie c feed both the {%...%} form and the {?id?} and
            // {@c@} shorthands. A missing query key resolves to empty, which leaves the trailing
            // separator.
            var response = host.Request("GET", "/svc.aspx", "id=5", null, new Dictionary<string, string> { { "Cookie", "c=choc" } });

            Assert.Equal("5|choc|5|choc|", response.Body);
        }


        /// <summary>
        /// Empty segments are skipped, underscores are kept, single quotes are doubled and an empty
        /// path gives the condition that is always false.
        /// </summary>
        [Theory]
        [InlineData("/a/b", " NodeAliasPath IN (N'/a',N'/a/b') ")]
        [InlineData("/a//b/", " NodeAliasPath IN (N'/a',N'/a/b') ")]
        [InlineData("/a_b/it's", " NodeAliasPath IN (N'/a_b',N'/a_b/it''s') ")]
        [InlineData("", " (1 = 0) ")]
        public void WhereItemInPathBuildsInConditionOfThePathPrefixes(string path, string expected)
        {
            string result = new MacroResolver().ResolveMacros("{% WhereItemInPath(\"NodeAliasPath\", \"" + path.Replace("\"", "\\\"") + "\") %}");

            Assert.Equal(expected, result);
        }
    }
}
