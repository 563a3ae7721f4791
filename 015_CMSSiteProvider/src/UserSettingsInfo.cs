using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(UserSettingsInfo), UserSettingsInfo.OBJECT_TYPE)]

namespace CMS.SiteProvider
{
    /// <summary>
    /// Personal settings of a user (table CMS_UserSettings): gender, date of birth, time zone.
    /// </summary>
    [Serializable]
    public class UserSettingsInfo : AbstractInfo<UserSettingsInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.usersettings";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(UserSettingsInfoProvider), OBJECT_TYPE, "cms.usersettings", "UserSettingsID", null, null, null, null, null, null, "UserSettingsUserID", UserInfo.OBJECT_TYPE);


        public UserSettingsInfo()
            : base(TYPEINFO)
        {
        }


        public UserSettingsInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        public virtual int UserSettingsID
        {
            get { return GetIntegerValue("UserSettingsID", 0); }
            set { SetValue("UserSettingsID", value); }
        }


        public virtual int UserSettingsUserID
        {
            get { return GetIntegerValue("UserSettingsUserID", 0); }
            set { SetValue("UserSettingsUserID", value); }
        }


        /// <summary>
        /// Gender: 0 unknown, 1 male, 2 female.
        /// </summary>
        public virtual int UserGender
        {
            get { return GetIntegerValue("UserGender", 0); }
            set { SetValue("UserGender", value); }
        }


        /// <summary>
        /// Date of birth, DateTimeHelper.ZERO_TIME when unknown.
        /// </summary>
        public virtual DateTime UserDateOfBirth
        {
            get { return GetDateTimeValue("UserDateOfBirth", DateTimeHelper.ZERO_TIME); }
            set { SetValue("UserDateOfBirth", (value == DateTimeHelper.ZERO_TIME) ? null : (object)value); }
        }


        /// <summary>
        /// Number of the user's bounced newsletter mails (int.MaxValue: blocked).
        /// </summary>
        public virtual int UserBounces
        {
            get { return GetIntegerValue("UserBounces", 0); }
            set { SetValue("UserBounces", value); }
        }


        /// <summary>
        /// ID of the user's time zone as the system knows it (TimeZoneInfo), empty for the server's.
        /// </summary>
        public virtual string UserTimeZone
        {
            get { return GetStringValue("UserTimeZone", ""); }
            set { SetValue("UserTimeZone", string.IsNullOrEmpty(value) ? null : value); }
        }
    }
}
