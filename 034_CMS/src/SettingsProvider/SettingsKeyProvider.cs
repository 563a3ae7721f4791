using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Settings keys of the settings table CMS_SettingsKey. A key is "KeyName" (global) or
    /// "SiteName.KeyName" (the site's value, or the global one when the site has none).
    /// </summary>
    public static class SettingsKeyProvider
    {
        /// <summary>
        /// Drops the cached settings: the values are read from the database each time, so nothing is cached here.
        /// </summary>
        public static void Clear(bool logTasks)
        {
        }



        /// <summary>
        /// True when the custom event handlers are called (key CMSUseCustomHandlers).
        /// </summary>
        public static bool UseCustomHandlers
        {
            get
            {
                return GetBoolValue("CMSUseCustomHandlers");
            }
        }


        /// <summary>
        /// True when the virtual objects (transformations, layouts) are served from the database by
        /// the virtual path provider (app setting CMSUseVirtualPathProvider, default true).
        /// </summary>
        public static bool UsingVirtualPathProvider
        {
            get
            {
                return ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSUseVirtualPathProvider"], true);
            }
        }


        /// <summary>
        /// Physical path of the web application's folder (without the trailing separator).
        /// </summary>
        public static string WebApplicationPhysicalPath
        {
            get
            {
                return CMS.Base.SystemContext.WebApplicationPhysicalPath;
            }
        }


        /// <summary>
        /// Value of the key, null when it has none.
        /// </summary>
        public static string GetValue(string key)
        {
            int dot = key.LastIndexOf('.');
            string siteName = (dot >= 0) ? key.Substring(0, dot) : "";
            string keyName = key.Substring(dot + 1);

            if (siteName != "")
            {
                DataSet ds = SqlHelperClass.ExecuteQuery("SELECT KeyValue FROM CMS_SettingsKey WHERE KeyName = @KeyName AND SiteID = (SELECT SiteID FROM CMS_Site WHERE SiteName = @SiteName)",
                    new object[,] { { "@KeyName", keyName, null }, { "@SiteName", siteName, null } }, QueryTypeEnum.SQLQuery);
                string value = FirstValue(ds);
                if (value != null)
                {
                    return value;
                }
            }

            return FirstValue(SqlHelperClass.ExecuteQuery("SELECT KeyValue FROM CMS_SettingsKey WHERE KeyName = @KeyName AND SiteID IS NULL",
                new object[,] { { "@KeyName", keyName, null } }, QueryTypeEnum.SQLQuery));
        }


        private static string FirstValue(DataSet ds)
        {
            if ((ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                return null;
            }
            return ValidationHelper.GetString(ds.Tables[0].Rows[0][0], null);
        }


        public static string GetStringValue(string key)
        {
            return ValidationHelper.GetString(GetValue(key), "");
        }


        public static bool GetBoolValue(string key)
        {
            return ValidationHelper.GetBoolean(GetValue(key), false);
        }


        public static int GetIntValue(string key)
        {
            return ValidationHelper.GetInteger(GetValue(key), 0);
        }


        /// <summary>
        /// Value of the key as a number, 0 when it is not one.
        /// </summary>
        public static double GetDoubleValue(string key)
        {
            return ValidationHelper.GetDouble(GetValue(key), 0);
        }


        /// <summary>
        /// Stores the value of the global key.
        /// </summary>
        public static void SetValue(string keyName, object value)
        {
            SetValue(new SettingsKeyInfo { KeyName = keyName, KeyValue = ValidationHelper.GetString(value, null) });
        }


        /// <summary>
        /// Stores the key's value for its name and site (the global value for site 0): the stored
        /// key of that name and site is updated, or a new one is inserted.
        /// </summary>
        public static void SetValue(SettingsKeyInfo keyInfo)
        {
            if (keyInfo == null)
            {
                throw new ArgumentNullException("keyInfo");
            }

            SettingsKeyInfo existing = new ObjectQuery<SettingsKeyInfo>()
                .WhereEquals("KeyName", keyInfo.KeyName)
                .WhereEquals("SiteID", (keyInfo.SiteID > 0) ? (object)keyInfo.SiteID : null);
            if (existing != null)
            {
                keyInfo.KeyID = existing.KeyID;
                keyInfo.Update();
            }
            else
            {
                keyInfo.Insert();
            }
        }


        /// <summary>
        /// ID of the settings category with the display name (CMS_SettingsCategory), 0 for none.
        /// </summary>
        public static int GetSettingsCategoryId(string displayName)
        {
            DataSet ds = ConnectionHelper.ExecuteQuery("cms.settingscategory.selectall", new object[,] { { "@Name", displayName, null } }, "CategoryDisplayName = @Name");
            return (ds.Tables[0].Rows.Count == 0) ? 0 : ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["CategoryID"], 0);
        }


        /// <summary>
        /// True when a settings category with the display name exists.
        /// </summary>
        public static bool SettingsCategoryExists(string displayName)
        {
            return GetSettingsCategoryId(displayName) > 0;
        }


        /// <summary>
        /// Adds the settings category with the display name.
        /// </summary>
        public static void AddSettingsCategory(string displayName)
        {
            var dc = new DataClass("cms.settingscategory");
            dc.SetValue("CategoryDisplayName", displayName);
            dc.Insert();
        }
    }
}
