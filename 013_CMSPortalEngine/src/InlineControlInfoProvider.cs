using System;
using System.Collections.Generic;
using System.Web;

using CMS.Base;
using CMS.DataEngine;
using CMS.Helpers;
using CMS.IO;
using CMS.SettingsProvider;
using CMS.GlobalHelper;

namespace CMS.PortalEngine
{
    using TypedDataSet = InfoDataSet<InlineControlInfo>;

    /// <summary>
    /// Class providing InlineControlInfo management.
    /// </summary>
    public class InlineControlInfoProvider : AbstractInfoProvider<InlineControlInfo, InlineControlInfoProvider>
    {
        #region "Variables"

        /// <summary>
        /// Virtual directory of inline controls.
        /// </summary>
        private const string mInlineControlsDirectory = "~/CMSInlineControls";


        /// <summary>
        /// Gets Path to inline controls.
        /// </summary>
        public static string InlineControlsDirectory
        {
            get
            {
                return mInlineControlsDirectory;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Default constructor.
        /// </summary>
        public InlineControlInfoProvider()
            : base(InlineControlInfo.TYPEINFO, new HashtableSettings
            {
                ID = true,
                Name = true,
                GUID = true
            })
        {
        }

        #endregion


        #region "Provider methods"

        /// <summary>
        /// Returns InlineControlInfo structure for specified inlineControl.
        /// </summary>
        /// <param name="guid">GUID of inline control</param>
        public static InlineControlInfo GetInlineControlInfoByGUID(Guid guid)
        {
            return ProviderObject.GetInlineControlInfoByGUIDInternal(guid);
        }


        /// <summary>
        /// Returns InlineControlInfo structure for specified inlineControl.
        /// </summary>
        /// <param name="inlineControlId">Inline control id</param>
        public static InlineControlInfo GetInlineControlInfo(int inlineControlId)
        {
            return ProviderObject.GetInlineControlInfoInternal(inlineControlId);
        }


        /// <summary>
        /// Returns InlineControlInfo structure for specified inlineControl.
        /// </summary>
        /// <param name="controlName">Inline control code name</param>
        public static InlineControlInfo GetInlineControlInfo(string controlName)
        {
            return ProviderObject.GetInlineControlInfoInternal(controlName);
        }


        /// <summary>
        /// Sets (updates or inserts) specified inlineControl.
        /// </summary>
        public static void SetInlineControlInfo(InlineControlInfo inlineControl)
        {
            ProviderObject.SetInlineControlInfoInternal(inlineControl);
        }


        /// <summary>
        /// Deletes specified inlineControl.
        /// </summary>
        /// <param name="inlineControlObj">Inline control object</param>
        public static void DeleteInlineControlInfo(InlineControlInfo inlineControlObj)
        {
            ProviderObject.DeleteInlineControlInfoInternal(inlineControlObj);
        }


        /// <summary>
        /// Deletes specified inlineControl.
        /// </summary>
        /// <param name="inlineControlId">Inline control id</param>
        public static void DeleteInlineControlInfo(int inlineControlId)
        {
            InlineControlInfo infoObj = GetInlineControlInfo(inlineControlId);
            // An unknown ID passes null on to the delete call.
            DeleteInlineControlInfo(infoObj);
        }


        /// <summary>
        /// Returns inline controls for the specified site.
        /// </summary>
        /// <param name="siteID">ID of the site</param>
        public static TypedDataSet GetInlineControlsForSite(int siteID)
        {
            return ProviderObject.GetInlineControlsForSiteInternal(siteID, null);
        }


        /// <summary>
        /// Returns inline controls for the specified site.
        /// </summary>
        /// <param name="siteID">ID of the site</param>
        /// <param name="columns">List of columns to be selected</param>
        public static TypedDataSet GetInlineControlsForSite(int siteID, string columns)
        {
            return ProviderObject.GetInlineControlsForSiteInternal(siteID, columns);
        }


        /// <summary>
        /// Returns query for all inline controls.
        /// </summary>
        public static ObjectQuery<InlineControlInfo> GetInlineControls()
        {
            return ProviderObject.GetInlineControlsInternal();
        }


        /// <summary>
        /// Returns inline control URL.
        /// </summary>
        /// <param name="controlName">Inline control code name</param>
        public static string GetInlineControlUrl(string controlName)
        {
            var infoObj = GetInlineControlInfo(controlName);
            return GetInlineControlUrl(infoObj);
        }


        /// <summary>
        /// Returns inline control URL.
        /// </summary>
        /// <param name="controlInfo">Inline control info</param>
        public static string GetInlineControlUrl(InlineControlInfo controlInfo)
        {
            if (controlInfo == null)
            {
                // A missing control yields an empty URL rather than an exception, which covers an
                // unknown code name passed to the overload above.
                return String.Empty;
            }

            string fileUrl = controlInfo.ControlFileName;
            if (fileUrl == String.Empty)
            {
                // An empty ControlFileName means the control is stored by convention as its code
                // name plus ".ascx", for example "MyControl" becomes "MyControl.ascx".
                fileUrl = controlInfo.ControlName + ".ascx";
            }

            // Check if the file url is relative
            if (!fileUrl.StartsWithCSafe("~/"))
            {
                // Use the default directory
                fileUrl = InlineControlsDirectory + "/" + Path.EnsureSlashes(fileUrl, true);
            }

            return fileUrl;
        }


        /// <summary>
        /// Returns physical path for specified inline control.
        /// </summary>
        /// <param name="controlInfo">Control info</param>
        public static string GetFullPhysicalPath(InlineControlInfo controlInfo)
        {
            return GetFullPhysicalPath(controlInfo, null);
        }


        /// <summary>
        /// Returns physical path for specified inline control.
        /// </summary>
        /// <param name="controlInfo">Control info</param>
        /// <param name="webFullPath">Web full path</param>
        public static string GetFullPhysicalPath(InlineControlInfo controlInfo, string webFullPath)
        {
            if (controlInfo == null)
            {
                return string.Empty;
            }

            string fileUrl = controlInfo.ControlFileName;
            if (fileUrl == string.Empty)
            {
                // The same name fallback as in GetInlineControlUrl, so the web URL and the disk
                // path always point to the same file.
                fileUrl = controlInfo.ControlName + ".ascx";
            }

            // When webFullPath is null the helper resolves against the running application; export
            // and import pass their own roots here instead.
            return FileHelper.GetFullPhysicalPath(fileUrl, mInlineControlsDirectory, webFullPath);
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Returns query for all inline controls.
        /// </summary>
        protected virtual ObjectQuery<InlineControlInfo> GetInlineControlsInternal()
        {
            return GetObjectQuery();
        }


        /// <summary>
        /// Returns InlineControlInfo structure for specified inlineControl.
        /// </summary>
        /// <param name="guid">GUID of inline control</param>
        protected virtual InlineControlInfo GetInlineControlInfoByGUIDInternal(Guid guid)
        {
            return GetInfoByGuid(guid);
        }


        /// <summary>
        /// Returns InlineControlInfo structure for specified inlineControl.
        /// </summary>
        /// <param name="inlineControlId">Inline control id</param>
        protected virtual InlineControlInfo GetInlineControlInfoInternal(int inlineControlId)
        {
            return GetInfoById(inlineControlId);
        }


        /// <summary>
        /// Returns InlineControlInfo structure for specified inlineControl.
        /// </summary>
        /// <param name="controlName">Inline control codeName</param>
        protected virtual InlineControlInfo GetInlineControlInfoInternal(string controlName)
        {
            return GetInfoByCodeName(controlName);
        }


        /// <summary>
        /// Sets (updates or inserts) specified inlineControl.
        /// </summary>
        protected virtual void SetInlineControlInfoInternal(InlineControlInfo inlineControl)
        {
            SetInfo(inlineControl);
        }


        /// <summary>
        /// Deletes specified inlineControl.
        /// </summary>
        /// <param name="inlineControlObj">Inline control object</param>
        protected virtual void DeleteInlineControlInfoInternal(InlineControlInfo inlineControlObj)
        {
            DeleteInfo(inlineControlObj);
        }


        /// <summary>
        /// Returns inline controls for the specified site.
        /// </summary>
        /// <param name="siteID">ID of the site</param>
        /// <param name="columns">Columns to select</param>
        protected virtual TypedDataSet GetInlineControlsForSiteInternal(int siteID, string columns)
        {
            var parameters = new QueryDataParameters();
            parameters.Add("@SiteID", siteID);

            // Get the data
            if (String.IsNullOrEmpty(columns))
            {
                // Without explicit columns every column of the Control table is selected, so the
                // named query is expected to alias that table as Control.
                columns = "Control.*";
            }

            // A value of -1 here leaves the row count unlimited.
            return ExecuteQuery("cms.InlineControl.SelectControlsForSite", parameters, null, null, -1, columns);
        }

        #endregion


        /// <summary>
        /// Binds the inline control to the site (CMS_InlineControlSite).
        /// </summary>
        public static void AddInlineControlToSite(int controlId, int siteId)
        {
            ConnectionHelper.ExecuteQuery("cms.inlinecontrolsite.addtosite", new object[,] { { "@ControlID", controlId, null }, { "@SiteID", siteId, null } });
        }
    }
}
