// Stand-in for the 51Degrees device detection library (FiftyOne.Foundation): the provider, which
// detects the device from the user agent with a few rules over the usual user agent tokens.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace FiftyOne.Foundation.Mobile.Detection
{
    /// <summary>
    /// Detects the device properties from a user agent.
    /// </summary>
    public class Provider
    {
        /// <summary>
        /// The property list is fixed in this stub, and Detect sets values by a few pattern rules
        /// over the user agent; the 51Degrees library takes its properties and device values from
        /// its data file.
        /// </summary>
        private static readonly string[] mNames =
        {
            "IsMobile", "IsTablet", "IsCrawler", "HardwareVendor", "HardwareModel", "HardwareName", "HasTouchScreen",
            "PlatformVendor", "PlatformName", "PlatformVersion", "BrowserVendor", "BrowserName", "BrowserVersion",
            "LayoutEngine", "HtmlVersion", "Javascript", "CookiesCapable",
        };

        private static readonly Regex mCrawler = new Regex(@"bot\b|bot/|crawl|spider|slurp", RegexOptions.IgnoreCase);
        private static readonly Regex mTablet = new Regex(@"iPad|Tablet|Android(?!.*Mobile)", RegexOptions.IgnoreCase);
        private static readonly Regex mMobile = new Regex(@"iPhone|iPod|Android.*Mobile|Windows Phone|BlackBerry|Opera Mini|Mobile", RegexOptions.IgnoreCase);


        /// <summary>
        /// Creates the provider.
        /// </summary>
        public Provider()
        {
            Properties = mNames.ToDictionary(n => n, n => new Property(n), StringComparer.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Properties the provider detects, by name.
        /// </summary>
        public Dictionary<string, Property> Properties { get; private set; }


        /// <summary>
        /// Detected values of the user agent, as strings ("True"/"False" for flags); a property that can't
        /// be told from the user agent is missing.
        /// </summary>
        /// <param name="userAgent">User agent</param>
        public Dictionary<string, string> Detect(string userAgent)
        {
            userAgent = userAgent ?? "";
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            bool crawler = mCrawler.IsMatch(userAgent);
            bool tablet = !crawler && mTablet.IsMatch(userAgent);
            // A tablet is a mobile device too
            bool mobile = !crawler && (tablet || mMobile.IsMatch(userAgent));

            values["IsCrawler"] = crawler.ToString();
            values["IsTablet"] = tablet.ToString();
            values["IsMobile"] = mobile.ToString();
            values["HasTouchScreen"] = mobile.ToString();

            foreach (string device in new[] { "iPhone", "iPad", "iPod" })
            {
                if (userAgent.IndexOf(device, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    values["HardwareVendor"] = "Apple";
                    values["HardwareModel"] = device;
                    values["HardwareName"] = device;
                    break;
                }
            }

            DetectPlatform(userAgent, values);
            DetectBrowser(userAgent, values);

            if (!crawler && (userAgent != ""))
            {
                values["HtmlVersion"] = "5";
                values["Javascript"] = "True";
                values["CookiesCapable"] = "True";
            }

            return values;
        }


        private static void DetectPlatform(string ua, Dictionary<string, string> values)
        {
            Match m;
            if ((m = Regex.Match(ua, @"Windows Phone(?: OS)? ([\d.]+)")).Success)
            {
                Set(values, "PlatformVendor", "Microsoft", "PlatformName", "Windows Phone", m);
            }
            else if ((m = Regex.Match(ua, @"Windows NT ([\d.]+)")).Success)
            {
                Set(values, "PlatformVendor", "Microsoft", "PlatformName", "Windows", m);
            }
            else if ((m = Regex.Match(ua, @"Android ?([\d.]*)")).Success)
            {
                Set(values, "PlatformVendor", "Google", "PlatformName", "Android", m);
            }
            else if ((m = Regex.Match(ua, @"(?:iPhone|CPU) OS ([\d_]+)")).Success)
            {
                Set(values, "PlatformVendor", "Apple", "PlatformName", "iOS", m);
            }
            else if ((m = Regex.Match(ua, @"Mac OS X ?([\d_.]*)")).Success)
            {
                Set(values, "PlatformVendor", "Apple", "PlatformName", "macOS", m);
            }
            else if ((m = Regex.Match(ua, @"Linux()")).Success)
            {
                Set(values, "PlatformVendor", "Linux Foundation", "PlatformName", "Linux", m);
            }
        }


        private static void DetectBrowser(string ua, Dictionary<string, string> values)
        {
            Match m;
            if ((m = Regex.Match(ua, @"Edge?/([\d.]+)")).Success)
            {
                Set(values, "BrowserVendor", "Microsoft", "BrowserName", "Edge", m);
                values["LayoutEngine"] = "Blink";
            }
            else if ((m = Regex.Match(ua, @"OPR/([\d.]+)")).Success)
            {
                Set(values, "BrowserVendor", "Opera", "BrowserName", "Opera", m);
                values["LayoutEngine"] = "Blink";
            }
            else if ((m = Regex.Match(ua, @"(?:Chrome|CriOS)/([\d.]+)")).Success)
            {
                Set(values, "BrowserVendor", "Google", "BrowserName", "Chrome", m);
                values["LayoutEngine"] = "Blink";
            }
            else if ((m = Regex.Match(ua, @"(?:Firefox|FxiOS)/([\d.]+)")).Success)
            {
                Set(values, "BrowserVendor", "Mozilla", "BrowserName", "Firefox", m);
                values["LayoutEngine"] = "Gecko";
            }
            else if ((m = Regex.Match(ua, @"Version/([\d.]+).*Safari/")).Success)
            {
                Set(values, "BrowserVendor", "Apple", "BrowserName", "Safari", m);
                values["LayoutEngine"] = "WebKit";
            }
            else if ((m = Regex.Match(ua, @"MSIE ([\d.]+)|Trident/.*rv:([\d.]+)")).Success)
            {
                Set(values, "BrowserVendor", "Microsoft", "BrowserName", "Internet Explorer", m);
                values["LayoutEngine"] = "Trident";
            }
        }


        private static void Set(Dictionary<string, string> values, string vendorKey, string vendor, string nameKey, string name, Match version)
        {
            values[vendorKey] = vendor;
            values[nameKey] = name;
            string v = version.Groups.Cast<Group>().Skip(1).Select(g => g.Value).FirstOrDefault(s => s != "") ?? "";
            values[nameKey.Replace("Name", "Version")] = v.Replace('_', '.');
        }
    }
}
