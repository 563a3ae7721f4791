/*
 * Before an imported report category overwrites an existing one, copies the existing record's
 * child counts onto the incoming object when the package is from a version lower than "6.0beta".
 * Init must run first to attach the handler.
 */
using System;

using CMS.CMSImportExport;
using CMS.DataEngine;
using CMS.Membership;

namespace CMS.Reporting
{
    /// <summary>
    /// Reporting special actions class.
    /// </summary>
    internal static class ImportSpecialActions
    {
        /// <summary>
        /// Initializes special actions.
        /// </summary>
        public static void Init()
        {
            // The handler is attached with +=, so each call to Init attaches it once more.
            SpecialActionsEvents.ProcessMainObject.Before += ProcessMainObject_Before;
        }


        private static void ProcessMainObject_Before(object sender, ImportEventArgs e)
        {
            SiteImportSettings settings = e.Settings;
            BaseInfo mainObject = e.Object;
            string objectType = mainObject.TypeInfo.ObjectType;
            ImportParameters parameters = e.Parameters;
            BaseInfo existingObject = parameters.ExistingObject;

            // Special import settings for importing previous versions
            using (new ImportSpecialCaseContext(settings))
            {
                // Report Category
                if ((objectType == ReportCategoryInfo.OBJECT_TYPE) && (existingObject != null) && !parameters.SkipObjectUpdate)
                {                    
                    // Packages from "6.0beta" or later keep the counts they carry.
                    if (settings.IsLowerVersion("6.0beta"))
                    {
                        ReportCategoryInfo newInfo = (ReportCategoryInfo)mainObject;
                        ReportCategoryInfo existingInfo = (ReportCategoryInfo)existingObject;

                        // Both counts are taken from the stored category, so the import keeps its
                        // totals instead of the package's.
                        newInfo.CategoryChildCount = existingInfo.CategoryChildCount;
                        newInfo.CategoryReportChildCount = existingInfo.CategoryReportChildCount;
                    }                    
                }
            }
        }
    }
}
