using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Date and time values shared by the info objects.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Value meaning "no date and time set".
        /// </summary>
        public static readonly DateTime ZERO_TIME = DateTime.MinValue;
    }
}
