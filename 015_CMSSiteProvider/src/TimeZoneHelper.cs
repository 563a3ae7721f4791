using System;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Times in the users' time zones.
    /// </summary>
    public static class TimeZoneHelper
    {
        /// <summary>
        /// Now in the user's time zone (its settings' UserTimeZone); the server's time for no user,
        /// no time zone or one the system does not know.
        /// </summary>
        public static DateTime GetUserDateTime(UserInfo user)
        {
            DateTime now = DateTime.Now;
            string zone = (user != null) ? user.UserSettings.UserTimeZone : "";
            if (zone == "")
            {
                return now;
            }
            try
            {
                return TimeZoneInfo.ConvertTime(now, TimeZoneInfo.FindSystemTimeZoneById(zone));
            }
            catch (TimeZoneNotFoundException)
            {
                return now;
            }
            catch (InvalidTimeZoneException)
            {
                return now;
            }
        }
    }
}
