using System;

using CMS.EventLog;
using CMS.SettingsProvider;
using CMS.GlobalHelper;

namespace CMS.LicenseProvider
{
    #region "Enumerations"

    /// <summary>
	/// Types of license actions.
	/// </summary>
	public enum VersionActionEnum
	{
		/// <summary>
		/// Insert action.
		/// </summary>
		Insert,

		/// <summary>
		/// Edit action.
		/// </summary>
		Edit,

		/// <summary>
		/// Delete action.
		/// </summary>
		Delete,

		/// <summary>
		/// Check that the objects are no more than the limit (after a decrement of the limit).
		/// </summary>
		Decrement,

		/// <summary>
		/// Check that the objects in use are within the limit.
		/// </summary>
		View
	}


    /// <summary>
    /// Actions on objects that licence limits are checked for.
    /// </summary>
    public enum ObjectActionEnum
    {
        /// <summary>
        /// An object is inserted.
        /// </summary>
        Insert
    }


    /// <summary>
    /// Product editions a licence key grants.
    /// </summary>
    public enum ProductEditionEnum
    {
        /// <summary>
        /// Not known (the key is not verified).
        /// </summary>
        Unknown,

        /// <summary>
        /// Free edition.
        /// </summary>
        Free,

        /// <summary>
        /// Enterprise Marketing Solution edition.
        /// </summary>
        EnterpriseMarketingSolution
    }
    #endregion

    #region "Enumeration functions

    /// <summary>
    /// Functions for working with enumerations.
    /// </summary>
    public static class FeatureEnumFunctions
    {
        #region "FeatureEnum functions"

        /// <summary>
        /// Converts the FeatureEnum enumeration to a string.
        /// </summary>
        /// <param name="fEnum">Feature</param>
        public static string ConvertFeatureEnumToString(FeatureEnum fEnum)
        {
            // Each case returns a fixed lower-case key, and ConvertStringToFeatureEnum maps every
            // key back to the same member, so a value survives a round trip unchanged.
            switch (fEnum)
            {
                case FeatureEnum.BizForms:
                    return "bizforms";

                case FeatureEnum.Blogs:
                    return "blogs";

                case FeatureEnum.Documents:
                    return "documents";

                case FeatureEnum.Ecommerce:
                    return "ecommerce";

                case FeatureEnum.Editors:
                    return "editors";

                case FeatureEnum.Forums:
                    return "forums";

                case FeatureEnum.GlobalAdmininistrators:
                    return "globaladmins";

                case FeatureEnum.Newsletters:
                    return "newsletters";

                case FeatureEnum.Polls:
                    return "polls";

                case FeatureEnum.SiteMembers:
                    return "sitemembers";

                case FeatureEnum.Subscribers:
                    return "subscribers";

                // Any FeatureEnum member without a case here throws, so a member added to the enum
                // needs a case in both methods.
                default:
                    throw new Exception("[FeatureEnumFunctions.ConvertFeatureEnumToString]: This enumeration value is not supported!");
            }
        }

        /// <summary>
        /// Converts string to its FeatureEnum enumeration value.
        /// </summary>
        /// <param name="feature">Feature string</param>
        public static FeatureEnum ConvertStringToFeatureEnum(string feature)
        {
            // Matching ignores case because of ToLower, so "Blogs" and "BLOGS" both give
            // FeatureEnum.Blogs; a null feature throws before the switch is reached.
            switch (feature.ToLower())
            {
                case "bizforms":
                    return FeatureEnum.BizForms;

                case "blogs":
                    return FeatureEnum.Blogs;

                case "documents":
                    return FeatureEnum.Documents;

                case "ecommerce":
                    return FeatureEnum.Ecommerce;

                case "editors":
                    return FeatureEnum.Editors;

                case "forums":
                    return FeatureEnum.Forums;

                // The key "globaladmins" is shorter than the member name, so the key cannot be
                // built from the enum name; it must stay equal to the key returned for the same
                // member above.
                case "globaladmins":
                    return FeatureEnum.GlobalAdmininistrators;

                case "newsletters":
                    return FeatureEnum.Newsletters;

                case "polls":
                    return FeatureEnum.Polls;

                case "sitemembers":
                    return FeatureEnum.SiteMembers;

                case "subscribers":
                    return FeatureEnum.Subscribers;

                // An unknown or empty key throws rather than falling back to a default feature, so
                // callers must catch the exception or pass only the keys listed here.
                default:
                    throw new Exception("[FeatureEnumFunctions.ConvertStringToFeatureEnum]: This string value is not supported!");
            }
        }

        #endregion
    }
    #endregion
}
