using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.ResourceManager
{
    /// <summary>
    /// A resource string with its translation into one UI culture.
    /// </summary>
    public class ResourceStringInfo
    {
        /// <summary>ID of the string (CMS_ResourceString), 0 for a new one.</summary>
        public int StringID { get; set; }

        /// <summary>Key of the string.</summary>
        public string StringKey { get; set; }

        /// <summary>Whether the string was added by the site's developers.</summary>
        public bool StringIsCustom { get; set; }

        /// <summary>Code of the UI culture of the translation.</summary>
        public string UICultureCode { get; set; }

        /// <summary>Text of the translation.</summary>
        public string TranslationText { get; set; }


        /// <summary>
        /// Creates an empty string.
        /// </summary>
        public ResourceStringInfo()
        {
        }


        /// <summary>
        /// Creates the string from a row with its key, culture code and translation (a package row).
        /// </summary>
        public ResourceStringInfo(DataRow dr)
        {
            StringID = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "StringID"), 0);
            StringKey = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "StringKey"), "");
            StringIsCustom = ValidationHelper.GetBoolean(DataHelper.GetDataRowValue(dr, "StringIsCustom"), false);
            UICultureCode = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "UICultureCode"), "");
            TranslationText = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "TranslationText"), "");
        }


        /// <summary>
        /// ID of the string (same as StringID).
        /// </summary>
        public int StringId
        {
            get { return StringID; }
            set { StringID = value; }
        }
    }


    /// <summary>
    /// Resource strings stored in the database: CMS_ResourceString (keys) and CMS_ResourceTranslation (their texts per UI culture, CMS_UICulture).
    /// </summary>
    public static class SqlResourceManager
    {
        /// <summary>
        /// Drops the cached strings of the culture: the strings are read from the resource files and nothing is cached from the database here.
        /// </summary>
        public static void RemoveFromHash(string cultureCode)
        {
        }


        /// <summary>
        /// The string with the ID and its (first) translation, or null.
        /// </summary>
        public static ResourceStringInfo GetResourceStringInfo(int stringId)
        {
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT S.StringID, S.StringKey, S.StringIsCustom, T.TranslationText, C.UICultureCode FROM CMS_ResourceString S LEFT JOIN CMS_ResourceTranslation T ON T.TranslationStringID = S.StringID LEFT JOIN CMS_UICulture C ON C.UICultureID = T.TranslationUICultureID WHERE S.StringID = @StringID ORDER BY T.TranslationID",
                new object[,] { { "@StringID", stringId, null } }, QueryTypeEnum.SQLQuery);
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                return null;
            }
            DataRow row = ds.Tables[0].Rows[0];
            return new ResourceStringInfo
            {
                StringID = ValidationHelper.GetInteger(row["StringID"], 0),
                StringKey = ValidationHelper.GetString(row["StringKey"], ""),
                StringIsCustom = ValidationHelper.GetBoolean(row["StringIsCustom"], false),
                TranslationText = ValidationHelper.GetString(row["TranslationText"], ""),
                UICultureCode = ValidationHelper.GetString(row["UICultureCode"], "")
            };
        }


        /// <summary>
        /// Saves the string (a new one when its ID is 0 and no string has its key) and its translation into its UI culture.
        /// </summary>
        public static void SetResourceStringInfo(ResourceStringInfo info)
        {
            UICultureInfo culture = UICultureInfoProvider.GetUICultureInfo(info.UICultureCode);
            if (culture == null)
            {
                throw new Exception("[SqlResourceManager.SetResourceStringInfo]: The UI culture '" + info.UICultureCode + "' does not exist.");
            }

            if (info.StringID <= 0)
            {
                info.StringID = ValidationHelper.GetInteger(Scalar("SELECT StringID FROM CMS_ResourceString WHERE StringKey = @StringKey", new object[,] { { "@StringKey", info.StringKey, null } }), 0);
            }
            if (info.StringID <= 0)
            {
                info.StringID = ValidationHelper.GetInteger(Scalar("INSERT INTO CMS_ResourceString (StringKey, StringIsCustom) VALUES (@StringKey, @StringIsCustom); SELECT SCOPE_IDENTITY()",
                    new object[,] { { "@StringKey", info.StringKey, null }, { "@StringIsCustom", info.StringIsCustom, null } }), 0);
            }
            else
            {
                Scalar("UPDATE CMS_ResourceString SET StringKey = @StringKey, StringIsCustom = @StringIsCustom WHERE StringID = @StringID",
                    new object[,] { { "@StringKey", info.StringKey, null }, { "@StringIsCustom", info.StringIsCustom, null }, { "@StringID", info.StringID, null } });
            }

            var translation = new object[,] { { "@StringID", info.StringID, null }, { "@CultureID", culture.Generalized.ObjectID, null }, { "@Text", info.TranslationText, null } };
            if (Scalar("SELECT TranslationID FROM CMS_ResourceTranslation WHERE TranslationStringID = @StringID AND TranslationUICultureID = @CultureID", translation) == null)
            {
                Scalar("INSERT INTO CMS_ResourceTranslation (TranslationStringID, TranslationUICultureID, TranslationText) VALUES (@StringID, @CultureID, @Text)", translation);
            }
            else
            {
                Scalar("UPDATE CMS_ResourceTranslation SET TranslationText = @Text WHERE TranslationStringID = @StringID AND TranslationUICultureID = @CultureID", translation);
            }
        }


        private static object Scalar(string sql, object[,] parameters)
        {
            DataSet ds = SqlHelperClass.ExecuteQuery(sql, parameters, QueryTypeEnum.SQLQuery);
            return DataHelper.DataSourceIsEmpty(ds) ? null : ds.Tables[0].Rows[0][0];
        }


        /// <summary>
        /// The translation of the key into the UI culture stored in the database, or null (no fallback).
        /// </summary>
        public static string GetStringStrictly(string stringKey, string cultureCode)
        {
            ResourceStringInfo info = GetResourceStringInfo(stringKey, cultureCode);
            return (info == null) ? null : info.TranslationText;
        }


        /// <summary>
        /// The string with the key and its translation into the UI culture, or null when it has none.
        /// </summary>
        public static ResourceStringInfo GetResourceStringInfo(string stringKey, string cultureCode)
        {
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT S.StringID FROM CMS_ResourceString S JOIN CMS_ResourceTranslation T ON T.TranslationStringID = S.StringID JOIN CMS_UICulture C ON C.UICultureID = T.TranslationUICultureID WHERE S.StringKey = @StringKey AND C.UICultureCode = @CultureCode",
                new object[,] { { "@StringKey", stringKey, null }, { "@CultureCode", cultureCode, null } }, QueryTypeEnum.SQLQuery);
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                return null;
            }
            ResourceStringInfo info = GetResourceStringInfo(ValidationHelper.GetInteger(ds.Tables[0].Rows[0][0], 0));
            return new ResourceStringInfo { StringID = info.StringID, StringKey = info.StringKey, StringIsCustom = info.StringIsCustom, UICultureCode = cultureCode,
                TranslationText = ValidationHelper.GetString(Scalar("SELECT T.TranslationText FROM CMS_ResourceTranslation T JOIN CMS_UICulture C ON C.UICultureID = T.TranslationUICultureID WHERE T.TranslationStringID = @StringID AND C.UICultureCode = @CultureCode",
                    new object[,] { { "@StringID", info.StringID, null }, { "@CultureCode", cultureCode, null } }), "") };
        }
    }
}
