/*
 * Checks how CustomData turns a case-insensitive set of named string values into XML text and
 * back. Checks that text which isn't a customdata document is kept verbatim, and that malformed
 * XML fails with XmlException. Also checks that setting a value to null removes it and that Clone
 * gives a separate copy.
 */
using System.Xml;

using CMS.TreeEngine;

using Xunit;

namespace CMS.Tests
{
    public class CustomDataTests
    {
        [Fact]
        public void ValuesRoundTripThroughXml()
        {
            var data = new CustomData();
            data["Title"] = "a < b & c";
            data["Count"] = "3";

            var loaded = new CustomData();
            // The loaded copy is built only from the XML that GetData returns.
            loaded.LoadData(data.GetData());

            // Keys match whatever their case. The characters < and & survive the round trip as
            // text.
            Assert.Equal("a < b & c", loaded["TITLE"]);
            Assert.Equal("3", loaded["count"]);
        }

        [Theory]
        [InlineData("plain text", "plain text")]
        [InlineData(" <customdata><a>1</a></customdata>", " <customdata><a>1</a></customdata>")]
        [InlineData("", "")]
        [InlineData(null, "")]
        [InlineData("<customdata>text<!--c--><A>1</A></customdata>", "<customdata><a>1</a></customdata>")]
        public void LoadDataKeepsRawTextAndReadsOnlyElements(string input, string expected)
        {
            var data = new CustomData();
            data.LoadData(input);

            Assert.Equal(expected, data.GetData());
        }

        [Fact]
        public void SettingValuesReplacesRawTextAndNullRemoves()
        {
            var data = new CustomData();
            data.LoadData("raw");
            // Setting a value replaces the raw text "raw" that was loaded before.
            data["a"] = "1";
            data["b"] = "2";
            // Null removes the entry, even though the key differs in case from "b".
            data["B"] = null;

            Assert.Equal("<customdata><a>1</a></customdata>", data.GetData());
            data["A"] = null;
            // Once the last entry is gone, the output is an empty string, not an empty root
            // element.
            Assert.Equal("", data.GetData());
        }

        [Fact]
        public void CloneIsIndependent()
        {
            var data = new CustomData();
            data["a"] = "1";
            var clone = data.Clone();
            clone["a"] = "2";

            // Changing the clone leaves the source's value unchanged.
            Assert.Equal("1", data["a"]);
            Assert.Equal("2", clone["a"]);
        }

        [Fact]
        public void MalformedXmlThrows()
        {
            // The element a is never closed, so parsing fails.
            Assert.Throws<XmlException>(() => new CustomData().LoadData("<customdata><a></customdata>"));
        }
    }
}
