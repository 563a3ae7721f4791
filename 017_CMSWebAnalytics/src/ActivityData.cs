using System;
using System.ComponentModel;
using System.Globalization;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Data of an activity to log. It is also the argument of ActivityEvents.ActivityLogged, whose
    /// handlers can cancel the logging (Cancel).
    /// </summary>
    public class ActivityData : CancelEventArgs
    {
        /// <summary>
        /// Time of the activity; the time the data was made unless set.
        /// </summary>
        public DateTime LogTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Activity type (code name, for example "pagevisit").
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// ID of the contact.
        /// </summary>
        public int ContactID { get; set; }

        /// <summary>
        /// ID of the site.
        /// </summary>
        public int SiteID { get; set; }

        /// <summary>
        /// Title of the activity.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Value put into the resource string "om.acttitle.type" to make the title when none is set.
        /// </summary>
        public string TitleData { get; set; }

        /// <summary>
        /// ID of the object the activity concerns.
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// URL of the page.
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// ID of the document node.
        /// </summary>
        public int NodeID { get; set; }

        /// <summary>
        /// ID of the detail object the activity concerns.
        /// </summary>
        public int ItemDetailID { get; set; }

        /// <summary>
        /// Value of the activity.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// IP address of the visitor; null to take the request's when the site logs IP addresses.
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// Campaign of the visit.
        /// </summary>
        public string Campaign { get; set; }

        /// <summary>
        /// URL the visitor came from.
        /// </summary>
        public string URLReferrer { get; set; }

        /// <summary>
        /// Culture of the page.
        /// </summary>
        public string Culture { get; set; }


        /// <summary>
        /// The 14 values of a log record in their order: time, type, contact, site, title, item, URL,
        /// node, item detail, value, IP (empty for none), campaign, referrer, culture.
        /// </summary>
        public string[] GetValues()
        {
            return new[]
            {
                LogTime.ToString("s", CultureInfo.InvariantCulture), Type, ContactID.ToString(CultureInfo.InvariantCulture), SiteID.ToString(CultureInfo.InvariantCulture),
                Title, ItemID.ToString(CultureInfo.InvariantCulture), URL, NodeID.ToString(CultureInfo.InvariantCulture), ItemDetailID.ToString(CultureInfo.InvariantCulture),
                Value, IP ?? "", Campaign, URLReferrer, Culture
            };
        }


        /// <summary>
        /// One line of a log file: the values separated by ActivityLogProvider.ITEM_SEPARATOR, line
        /// breaks inside them replaced by spaces.
        /// </summary>
        public string GetLogString()
        {
            var values = Array.ConvertAll(GetValues(), v => (v ?? "").Replace('\r', ' ').Replace('\n', ' '));
            return String.Join(ActivityLogProvider.ITEM_SEPARATOR, values) + Environment.NewLine;
        }
    }
}
