/*
 * Gathers the capabilities of the device making the current web request and exposes them as typed
 * properties and as named data-container columns. The constructor copies each non-null browser
 * capability whose name the active FiftyOne detection provider lists into a dictionary keyed by
 * lower-cased name, and notes whether any listed property is premium. Without premium properties
 * it also scans the device table for rows matching the request's user agent to set the device
 * name. Getters read that dictionary, turning a missing key into an empty string, false, zero or
 * an empty list, and RegisterColumns publishes them by column name.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using FiftyOne.Foundation.Mobile.Detection;
using CMS.PortalEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.DataEngine;

namespace CMS.CMSHelper
{
    public class CurrentDeviceInfo : AbstractDataContainer<CurrentDeviceInfo>
    {
        #region "Fields"
         
        /// <summary>
        /// Capability values of the current request, keyed by lower-cased provider property name.
        /// The constructor fills it once and it is only read afterwards, so every getter key below
        /// must be lower case to match.
        /// </summary>
        private readonly Dictionary<string, string> data;

        /// <summary>
        /// True when at least one provider property is marked premium, whether or not the request
        /// supplied a value for it; it decides whether the constructor falls back to the device
        /// table.
        /// </summary>
        private readonly bool mHasPremiumInformation;
         
        #endregion

        #region "Properties"

        /// <summary>
        /// String capabilities follow one pattern: a missing key gives an empty string, and a
        /// present value goes through ValidationHelper.GetString with an empty-string fallback.
        /// </summary>
        public string HardwareVendor
        {
            get
            {
                if (data.ContainsKey("hardwarevendor"))
                {
                    return ValidationHelper.GetString(data["hardwarevendor"], string.Empty);
                }
                return string.Empty;
            }
        }

        
        public string HardwareModel
        {
            get
            {
                if (data.ContainsKey("hardwaremodel"))
                {
                    return ValidationHelper.GetString(data["hardwaremodel"], string.Empty);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// A pipe-separated value is split into a new list on every read, dropping empty parts, so
        /// "A||B|" yields A and B. A missing or empty value yields an empty list, and changes to
        /// the returned list never reach the stored data.
        /// </summary>
        public List<string> HardwareName
        {
            get
            {
                if (data.ContainsKey("hardwarename"))
                {
                    var name = ValidationHelper.GetString(data["hardwarename"], string.Empty);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                    }
                }

                return new List<string>();
            }
        }


        /// <summary>
        /// Boolean capabilities are false both when the key is missing and when
        /// ValidationHelper.GetBoolean, given a false fallback, does not turn the stored value into
        /// true.
        /// </summary>
        public bool IsCrawler
        {
            get
            {
                return data.ContainsKey("iscrawler") && ValidationHelper.GetBoolean(data["iscrawler"], false);
            }
        }

        
        public bool IsMobile
        {
            get
            {
                return data.ContainsKey("ismobile") && ValidationHelper.GetBoolean(data["ismobile"], false);
            }
        }

        
        public bool IsTablet
        {
            get
            {
                return data.ContainsKey("istablet") && ValidationHelper.GetBoolean(data["istablet"], false);
            }
        }

        
        /// <summary>
        /// Numeric capabilities return 0 when the key is missing, and 0 is also passed as the
        /// conversion fallback.
        /// </summary>
        public int ScreenPixelsHeight
        {
            get
            {
                if (data.ContainsKey("screenpixelsheight"))
                {
                    return ValidationHelper.GetInteger(data["screenpixelsheight"], 0);
                }
                return 0;
            }
        }

        
        public int ScreenPixelsWidth
        {
            get
            {
                if (data.ContainsKey("screenpixelswidth"))
                {
                    return ValidationHelper.GetInteger(data["screenpixelswidth"], 0);
                }
                return 0;
            }
        }
        

        /// <summary>
        /// Gives the larger of the two screen dimensions: width 480 and height 800 give 800. With
        /// neither dimension reported, the result is 0.
        /// </summary>
        public int MaxScreenSize
        {
            get
            {
                return Math.Max(ScreenPixelsWidth, ScreenPixelsHeight);
            }
        }


        public int BitsPerPixel
        {
            get
            {
                if (data.ContainsKey("bitsperpixel"))
                {
                    return ValidationHelper.GetInteger(data["bitsperpixel"], 0);
                }
                return 0;
            }
        }


        /// <summary>
        /// Like HardwareName, this builds a fresh list on each read; absent or empty data gives an
        /// empty list rather than null.
        /// </summary>
        public List<string> SupportedBearers
        {
            get
            {
                if (data.ContainsKey("supportedbearers"))
                {
                    var name = ValidationHelper.GetString(data["supportedbearers"], string.Empty);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                    }
                }

                return new List<string>();
            }
        }
        

        public bool HasCamera
        {
            get
            {
                return data.ContainsKey("hascamera") && ValidationHelper.GetBoolean(data["hascamera"], false);
            }
        }

        
        public bool HasKeypad
        {
            get
            {
                return data.ContainsKey("haskeypad") && ValidationHelper.GetBoolean(data["haskeypad"], false);
            }
        }

        
        public bool HasQwertyPad
        {
            get
            {
                return data.ContainsKey("hasqwertypad") && ValidationHelper.GetBoolean(data["hasqwertypad"], false);
            }
        }
        

        public bool HasTouchScreen
        {
            get
            {
                return data.ContainsKey("hastouchscreen") && ValidationHelper.GetBoolean(data["hastouchscreen"], false);
            }
        }
        

        public bool HasTrackPad
        {
            get
            {
                return data.ContainsKey("hastrackpad") && ValidationHelper.GetBoolean(data["hastrackpad"], false);
            }
        }


        public bool HasVirtualQwerty
        {
            get
            {
                return data.ContainsKey("hasvirtualqwerty") && ValidationHelper.GetBoolean(data["hasvirtualqwerty"], false);
            }
        }
        
        
        public string PlatformVendor
        {
            get
            {
                if (data.ContainsKey("platformvendor"))
                {
                    return ValidationHelper.GetString(data["platformvendor"], string.Empty);
                }
                return string.Empty;
            }
        }

        
        public string PlatformName
        {
            get
            {
                if (data.ContainsKey("platformname"))
                {
                    return ValidationHelper.GetString(data["platformname"], string.Empty);
                }
                return string.Empty;
            }
        }

        
        public string PlatformVersion
        {
            get
            {
                if (data.ContainsKey("platformversion"))
                {
                    return ValidationHelper.GetString(data["platformversion"], string.Empty);
                }
                return string.Empty;
            }
        }

        
        public string BrowserVendor
        {
            get
            {
                if (data.ContainsKey("browservendor"))
                {
                    return ValidationHelper.GetString(data["browservendor"], string.Empty);
                }
                return string.Empty;
            }
        }
        

        public string BrowserName
        {
            get
            {
                if (data.ContainsKey("browsername"))
                {
                    return ValidationHelper.GetString(data["browsername"], string.Empty);
                }
                return string.Empty;
            }
        }

        
        public string BrowserVersion
        {
            get
            {
                if (data.ContainsKey("browserversion"))
                {
                    return ValidationHelper.GetString(data["browserversion"], string.Empty);
                }
                return string.Empty;
            }
        }

        
        public string HtmlVersion
        {
            get
            {
                if (data.ContainsKey("htmlversion"))
                {
                    return ValidationHelper.GetString(data["htmlversion"], string.Empty);
                }
                return string.Empty;
            }
        }
        

        public bool Javascript
        {
            get
            {
                return data.ContainsKey("javascript") && ValidationHelper.GetBoolean(data["javascript"], false);
            }
        }

        
        public bool CookiesCapable
        {
            get
            {
                return data.ContainsKey("cookiescapable") && ValidationHelper.GetBoolean(data["cookiescapable"], false);
            }
        }

        
        public string LayoutEngine
        {
            get
            {
                if (data.ContainsKey("layoutengine"))
                {
                    return ValidationHelper.GetString(data["layoutengine"], string.Empty);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Same split rule as HardwareName: "a|b" gives two entries and a trailing pipe adds none.
        /// </summary>
        public List<string> CcppAccept
        {
            get
            {
                if (data.ContainsKey("ccppaccept"))
                {
                    var name = ValidationHelper.GetString(data["ccppaccept"], string.Empty);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                    }
                }

                return new List<string>();
            }
        }

        
        public List<string> StreamingAccept
        {
            get
            {
                if (data.ContainsKey("streamingaccept"))
                {
                    var name = ValidationHelper.GetString(data["streamingaccept"], string.Empty);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                    }
                }

                return new List<string>();
            }
        }

        
        /// <summary>
        /// Set only in the constructor, so it stays fixed for the object's lifetime.
        /// </summary>
        public bool HasPremiumInformation
        {
            get
            {
                return mHasPremiumInformation;
            }
        }

        
        /// <summary>
        /// Read from BrowserHelper on each access rather than from the captured capabilities; the
        /// constructor's device-table lookup compares against this value.
        /// </summary>
        public string UserAgent
        {
            get
            {
                return BrowserHelper.GetUserAgent();
            }
        }

        
        public string DeviceName
        {
            get
            {
                // An empty or null name is rebuilt on first read once hardware names exist: vendor
                // Acme with names "X1|X1 Pro" gives "Acme - X1". The result is stored in
                // mDeviceName, so later reads skip the format. With no hardware names, the empty
                // or null value is returned as is.
                if (string.IsNullOrEmpty(mDeviceName) && HardwareName.Count > 0)
                {
                    mDeviceName = string.Format("{0} - {1}", HardwareVendor, HardwareName[0]);
                }
                return mDeviceName;
            }
            set
            {
                mDeviceName = value;
            }
        }
        #endregion


        #region "Variables"

        /// <summary>
        /// Initialized before the constructor body runs, so the constructor's DeviceName assignment
        /// and the lazy fallback both start from a defined empty string.
        /// </summary>
        private string mDeviceName = String.Empty;
        #endregion


        #region Constructors
        /// <summary>
        /// Omit from documentation.
        /// <para style="display:none">exclude</para>
        /// </summary>
        public CurrentDeviceInfo()
        {
            data = new Dictionary<string, string>();
            
            // The provider's property list decides which capability names are looked up; names it
            // does not list never reach the dictionary.
            var properties = Factory.ActiveProvider.Properties;
            foreach (var property in properties.Values)
            {
                var theName = property.Name;
                // Construction needs a live request: HttpContext.Current is dereferenced without a
                // null check, so creating this outside a request throws NullReferenceException.
                var dataValue = System.Web.HttpContext.Current.Request.Browser[theName];
                if (dataValue != null)
                {
                    // Only non-null values are stored, keyed in lower case so the getters'
                    // lower-case keys match whatever casing the provider uses.
                    data.Add(theName.ToLowerCSafe(), dataValue);
                }
                // The premium flag is OR-ed over every listed property, so one premium property
                // anywhere sets it regardless of the request's values.
                mHasPremiumInformation = property.IsPremium || mHasPremiumInformation;
            }

            // Get device name from device table. This slows down the page processing, so check only if no premium information is present and table is not empty
            if (!HasPremiumInformation && !DataHelper.DataSourceIsEmpty(DeviceInfoDataSet.Data))
            {
                // Find if user agent is for device
                string userAgent = UserAgent;
                // Only the first table is scanned, and every row is visited without stopping at a
                // match, so when several rows list the request's user agent, the last one sets
                // DeviceName.
                foreach (System.Data.DataRow dr in DeviceInfoDataSet.Data.Tables[0].Rows)
                {
                    // Rows whose UserAgents value is not a List<string> are skipped, because the
                    // as-cast yields null for them.
                    var agents = dr["UserAgents"] as List<string>;
                    if (agents != null)
                    {
                        foreach (string str in agents)
                        {
                            // Each listed agent is compared with the request's user agent through
                            // EqualsCSafe with its flag set to true; a match overwrites any name
                            // set by an earlier row.
                            if (str.EqualsCSafe(userAgent, true))
                            {
                                // A missing or non-string DeviceDisplayName makes this null, which
                                // the DeviceName getter then treats as empty and rebuilds from the
                                // hardware data.
                                DeviceName = dr["DeviceDisplayName"] as string;
                            }
                        }
                    }
                }
            }
        }
        
        #endregion


        #region "Methods"

        /// <summary>
        /// Runs the base registration first, then maps each column name to a lambda reading the
        /// same-named property; a property added above needs its own line here to be exposed as a
        /// column.
        /// </summary>
        protected override void RegisterColumns()
        {
            // Register all possible columns
            base.RegisterColumns();

            RegisterColumn("HardwareVendor",
                           x => x.HardwareVendor);

            RegisterColumn("HardwareModel",
                           x => x.HardwareModel);

            RegisterColumn("HardwareName",
                           x => x.HardwareName);

            RegisterColumn("IsCrawler",
                           x => x.IsCrawler);

            RegisterColumn("IsMobile",
                           x => x.IsMobile);

            RegisterColumn("IsTablet",
                           x => x.IsTablet);

            RegisterColumn("ScreenPixelsHeight",
                           x => x.ScreenPixelsHeight);

            RegisterColumn("ScreenPixelsWidth",
                           x => x.ScreenPixelsWidth);

            RegisterColumn("MaxScreenSize",
                           x => x.MaxScreenSize);

            RegisterColumn("BitsPerPixel",
                           x => x.BitsPerPixel);

            RegisterColumn("SupportedBearers",
                           x => x.SupportedBearers);

            RegisterColumn("HasCamera",
                           x => x.HasCamera);

            RegisterColumn("HasKeypad",
                           x => x.HasKeypad);

            RegisterColumn("HasQwertyPad",
                           x => x.HasQwertyPad);

            RegisterColumn("HasTouchScreen",
                           x => x.HasTouchScreen);

            RegisterColumn("HasTrackPad",
                           x => x.HasTrackPad);

            RegisterColumn("HasVirtualQwerty",
                           x => x.HasVirtualQwerty);

            RegisterColumn("PlatformVendor",
                           x => x.PlatformVendor);

            RegisterColumn("PlatformName",
                           x => x.PlatformName);

            RegisterColumn("PlatformVersion",
                           x => x.PlatformVersion);

            RegisterColumn("BrowserVendor",
                           x => x.BrowserVendor);

            RegisterColumn("BrowserName",
                           x => x.BrowserName);

            RegisterColumn("BrowserVersion",
                           x => x.BrowserVersion);

            RegisterColumn("HtmlVersion",
                           x => x.HtmlVersion);

            RegisterColumn("Javascript",
                           x => x.Javascript);

            RegisterColumn("CookiesCapable",
                           x => x.CookiesCapable);

            RegisterColumn("LayoutEngine",
                           x => x.LayoutEngine);

            RegisterColumn("CcppAccept",
                           x => x.CcppAccept);

            RegisterColumn("StreamingAccept",
                           x => x.StreamingAccept);

            // UserAgent and DeviceName are registered like the capability columns, though their
            // values come from BrowserHelper and the device-name logic rather than the dictionary.
            RegisterColumn("UserAgent",
                           x =>  x.UserAgent);

            RegisterColumn("DeviceName",
                           x => x.DeviceName);
        }
        #endregion
    }
}
