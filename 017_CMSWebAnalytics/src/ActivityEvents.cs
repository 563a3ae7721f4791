using CMS.DataEngine;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Events of activity logging.
    /// </summary>
    public static class ActivityEvents
    {
        /// <summary>
        /// Raised around storing a logged activity; a Before handler can cancel the storing.
        /// </summary>
        public static readonly AdvancedHandler<ActivityData> ActivityLogged = new AdvancedHandler<ActivityData>();
    }
}
