using CMS.DataEngine;

namespace CMS.Activities
{
    /// <summary>
    /// Reads and writes the activities.
    /// </summary>
    public class ActivityInfoProvider : AbstractInfoProvider<ActivityInfo, ActivityInfoProvider>
    {
        /// <summary>
        /// Saves the activity (inserts it when it has no ID yet).
        /// </summary>
        public static void SetActivityInfo(ActivityInfo activity)
        {
            ProviderObject.SetInfo(activity);
        }
    }
}
