using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

[assembly: CMS.RegisterObjectType(typeof(CMS.SettingsProvider.SettingsKeyInfo), "cms.settingskey")]

namespace CMS.SettingsProvider
{
    /// <summary>
    /// A settings key of the settings table CMS_SettingsKey: global (no site) or the value of one site.
    /// </summary>
    [Serializable]
    public class SettingsKeyInfo : AbstractInfo<SettingsKeyInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(SettingsKeyInfoProvider), "cms.settingskey", "cms.settingskey", "KeyID", null, null, "KeyName", null, null, "SiteID", null, null);


        /// <summary>
        /// Empty key.
        /// </summary>
        public SettingsKeyInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Key holding the row's data.
        /// </summary>
        public SettingsKeyInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Key ID, 0 for a key not stored yet.
        /// </summary>
        public virtual int KeyID
        {
            get
            {
                return GetIntegerValue("KeyID", 0);
            }
            set
            {
                SetValue("KeyID", value);
            }
        }


        /// <summary>
        /// Key name.
        /// </summary>
        public virtual string KeyName
        {
            get
            {
                return GetStringValue("KeyName", "");
            }
            set
            {
                SetValue("KeyName", value);
            }
        }


        /// <summary>
        /// Key value, null when the key has none.
        /// </summary>
        public virtual string KeyValue
        {
            get
            {
                return ValidationHelper.GetString(GetValue("KeyValue"), null);
            }
            set
            {
                SetValue("KeyValue", value);
            }
        }


        /// <summary>
        /// Site of the key, 0 for a global key (stored as no site).
        /// </summary>
        public virtual int SiteID
        {
            get
            {
                return GetIntegerValue("SiteID", 0);
            }
            set
            {
                SetValue("SiteID", (value > 0) ? (object)value : null);
            }
        }


        /// <summary>
        /// ID of the key's settings category, 0 for none.
        /// </summary>
        public virtual int KeyCategoryID
        {
            get { return GetIntegerValue("KeyCategoryID", 0); }
            set { SetValue("KeyCategoryID", (value > 0) ? (object)value : null); }
        }
    }
}
