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
            return ConvertToUserDateTime(DateTime.Now, user);
        }


        /// <summary>
        /// The server time in the user's time zone (its settings' UserTimeZone); unchanged for no user,
        /// no time zone or one the system does not know.
        /// </summary>
        public static DateTime ConvertToUserDateTime(DateTime value, UserInfo user)
        {
            string zone = (user != null) ? user.UserSettings.UserTimeZone : "";
            if (zone == "")
            {
                return value;
            }
            try
            {
                return TimeZoneInfo.ConvertTime(value, TimeZoneInfo.FindSystemTimeZoneById(zone));
            }
            catch (TimeZoneNotFoundException)
            {
                return value;
            }
            catch (InvalidTimeZoneException)
            {
                return value;
            }
        }
    }
}
