using System;

namespace CMS.UIControls
{
    /// <summary>
    /// Tab codes of the analytics dialog: the numbers of AnalyticsTabEnum.
    /// </summary>
    public static class AnalyticsTabCode
    {
        /// <summary>
        /// Converts the code to the tab; an unknown code gives ABTests.
        /// </summary>
        public static AnalyticsTabEnum ToEnum(int code)
        {
            return Enum.IsDefined(typeof(AnalyticsTabEnum), code) ? (AnalyticsTabEnum)code : AnalyticsTabEnum.ABTests;
        }


        /// <summary>
        /// Converts the tab to its code.
        /// </summary>
        public static int FromEnum(AnalyticsTabEnum value)
        {
            return (int)value;
        }
    }
}
