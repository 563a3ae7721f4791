using System;
using System.Collections.Generic;
using System.Linq;

using CMS.Activities;
using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Stores logged activities in OM_Activity.
    /// </summary>
    public static class ActivityLogHelper
    {
        /// <summary>
        /// Stores the records of a log file (lines of the values of ActivityData.GetValues separated by
        /// ActivityLogProvider.ITEM_SEPARATOR), each distinct line once, then moves the new activities
        /// of merged contacts to the contacts they were merged into and touches the contacts' cache keys.
        /// </summary>
        public static void ProcessActivityLogRecords(List<string> records)
        {
            int firstId = 0, lastId = 0;
            var contactIds = new HashSet<int>();
            foreach (string record in records.Where(r => !String.IsNullOrEmpty(r)).Distinct())
            {
                var activity = GetActivity(record.Split(new[] { ActivityLogProvider.ITEM_SEPARATOR }, StringSplitOptions.None));
                ActivityInfoProvider.SetActivityInfo(activity);
                firstId = (firstId == 0) ? activity.ActivityID : firstId;
                lastId = activity.ActivityID;
                contactIds.Add(activity.ActivityOriginalContactID);
            }

            if (lastId > 0)
            {
                ProcessActivityUpdateMerged(firstId, lastId);
                CacheHelper.TouchKeys(GetActivityDependencyCacheKeys(contactIds.ToArray()));
            }
        }


        /// <summary>
        /// Stores the activity and returns its ID.
        /// </summary>
        public static int ProcessActivityLogRecord(ActivityData data)
        {
            var activity = GetActivity(data.GetValues());
            ActivityInfoProvider.SetActivityInfo(activity);
            return activity.ActivityID;
        }


        /// <summary>
        /// Gives the activities of the ID range whose contact was merged into another contact to that
        /// contact (ActivityActiveContactID).
        /// </summary>
        public static void ProcessActivityUpdateMerged(int fromActivityId, int toActivityId)
        {
            ConnectionHelper.GetConnection().ExecuteNonQuery("om.activity.updatemerged", new object[,] { { "@FromID", fromActivityId, null }, { "@ToID", toActivityId, null } });
        }


        /// <summary>
        /// Cache keys of the contacts, touched when their activities change.
        /// </summary>
        public static string[] GetActivityDependencyCacheKeys(int[] contactIds)
        {
            return contactIds.Select(id => "om.contact|byid|" + id).ToArray();
        }


        /// <summary>
        /// Activity of the 14 values of a record, in the order of ActivityData.GetValues.
        /// </summary>
        private static ActivityInfo GetActivity(string[] values)
        {
            return new ActivityInfo
            {
                ActivityCreated = ValidationHelper.GetDateTime(values[0], DateTime.Now),
                ActivityType = values[1],
                ActivityActiveContactID = ValidationHelper.GetInteger(values[2], 0),
                ActivityOriginalContactID = ValidationHelper.GetInteger(values[2], 0),
                ActivitySiteID = ValidationHelper.GetInteger(values[3], 0),
                ActivityTitle = values[4],
                ActivityItemID = ValidationHelper.GetInteger(values[5], 0),
                ActivityURL = values[6],
                ActivityNodeID = ValidationHelper.GetInteger(values[7], 0),
                ActivityItemDetailID = ValidationHelper.GetInteger(values[8], 0),
                ActivityValue = values[9],
                ActivityIPAddress = (values[10] == "") ? null : values[10],
                ActivityCampaign = values[11],
                ActivityURLReferrer = values[12],
                ActivityCulture = values[13],
            };
        }
    }
}
