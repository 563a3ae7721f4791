using System;
using System.Data;

using CMS;
using CMS.Activities;
using CMS.DataEngine;

[assembly: RegisterObjectType(typeof(ActivityInfo), ActivityInfo.OBJECT_TYPE)]

namespace CMS.Activities
{
    /// <summary>
    /// Activity of a contact (table OM_Activity): one thing a visitor did on a site.
    /// </summary>
    [Serializable]
    public class ActivityInfo : AbstractInfo<ActivityInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.activity";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ActivityInfoProvider), OBJECT_TYPE, "om.activity", "ActivityID", null, null, null, "ActivityTitle", null, "ActivitySiteID", null, null);


        public ActivityInfo()
            : base(TYPEINFO)
        {
        }


        public ActivityInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Activity ID.
        /// </summary>
        public virtual int ActivityID
        {
            get { return GetIntegerValue("ActivityID", 0); }
            set { SetValue("ActivityID", value); }
        }


        /// <summary>
        /// When the activity happened.
        /// </summary>
        public virtual DateTime ActivityCreated
        {
            get { return GetDateTimeValue("ActivityCreated", DateTime.MinValue); }
            set { SetValue("ActivityCreated", value); }
        }


        /// <summary>
        /// Type of the activity (code name, for example "pagevisit").
        /// </summary>
        public virtual string ActivityType
        {
            get { return GetStringValue("ActivityType", null); }
            set { SetValue("ActivityType", value); }
        }


        /// <summary>
        /// ID of the contact the activity belongs to now (the contact it was merged into, if any).
        /// </summary>
        public virtual int ActivityActiveContactID
        {
            get { return GetIntegerValue("ActivityActiveContactID", 0); }
            set { SetValue("ActivityActiveContactID", value); }
        }


        /// <summary>
        /// ID of the contact that performed the activity.
        /// </summary>
        public virtual int ActivityOriginalContactID
        {
            get { return GetIntegerValue("ActivityOriginalContactID", 0); }
            set { SetValue("ActivityOriginalContactID", value); }
        }


        /// <summary>
        /// ID of the site.
        /// </summary>
        public virtual int ActivitySiteID
        {
            get { return GetIntegerValue("ActivitySiteID", 0); }
            set { SetValue("ActivitySiteID", value); }
        }


        /// <summary>
        /// Title of the activity.
        /// </summary>
        public virtual string ActivityTitle
        {
            get { return GetStringValue("ActivityTitle", null); }
            set { SetValue("ActivityTitle", value); }
        }


        /// <summary>
        /// ID of the object the activity concerns.
        /// </summary>
        public virtual int ActivityItemID
        {
            get { return GetIntegerValue("ActivityItemID", 0); }
            set { SetValue("ActivityItemID", value); }
        }


        /// <summary>
        /// URL of the page.
        /// </summary>
        public virtual string ActivityURL
        {
            get { return GetStringValue("ActivityURL", null); }
            set { SetValue("ActivityURL", value); }
        }


        /// <summary>
        /// ID of the document node.
        /// </summary>
        public virtual int ActivityNodeID
        {
            get { return GetIntegerValue("ActivityNodeID", 0); }
            set { SetValue("ActivityNodeID", value); }
        }


        /// <summary>
        /// ID of the detail object the activity concerns.
        /// </summary>
        public virtual int ActivityItemDetailID
        {
            get { return GetIntegerValue("ActivityItemDetailID", 0); }
            set { SetValue("ActivityItemDetailID", value); }
        }


        /// <summary>
        /// Value of the activity.
        /// </summary>
        public virtual string ActivityValue
        {
            get { return GetStringValue("ActivityValue", null); }
            set { SetValue("ActivityValue", value); }
        }


        /// <summary>
        /// IP address of the visitor, null when not logged.
        /// </summary>
        public virtual string ActivityIPAddress
        {
            get { return GetStringValue("ActivityIPAddress", null); }
            set { SetValue("ActivityIPAddress", value); }
        }


        /// <summary>
        /// Campaign of the visit.
        /// </summary>
        public virtual string ActivityCampaign
        {
            get { return GetStringValue("ActivityCampaign", null); }
            set { SetValue("ActivityCampaign", value); }
        }


        /// <summary>
        /// URL the visitor came from.
        /// </summary>
        public virtual string ActivityURLReferrer
        {
            get { return GetStringValue("ActivityURLReferrer", null); }
            set { SetValue("ActivityURLReferrer", value); }
        }


        /// <summary>
        /// Culture of the page.
        /// </summary>
        public virtual string ActivityCulture
        {
            get { return GetStringValue("ActivityCulture", null); }
            set { SetValue("ActivityCulture", value); }
        }
    }
}
