using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.Reporting;
using CMS.Synchronization;

[assembly: RegisterObjectType(typeof(SavedReportInfo), "reporting.savedreport")]
[assembly: RegisterObjectType(typeof(SavedReportListInfo), "reporting.savedreportlist")]

namespace CMS.Reporting
{
    /// <summary>
    /// Saved report: the HTML of a report saved by a user (table Reporting_SavedReport, class reporting.savedreport).
    /// </summary>
    [Serializable]
    public class SavedReportInfo : SynchronizedInfo<SavedReportInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, "reporting.savedreport", "reporting.savedreport", "SavedReportID", "SavedReportLastModified", "SavedReportGUID", null, "SavedReportTitle", null, null, "SavedReportReportID", "reporting.report");


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public SavedReportInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public SavedReportInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }
    }
}
