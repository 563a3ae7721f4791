using System.Collections.Generic;
using System.Data;

using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.Synchronization;

namespace CMS.Reporting
{
    /// <summary>
    /// Data container class for <see cref="SavedReportListInfo"/>.
    /// </summary>
    internal class SavedReportListInfo : SynchronizedInfo<SavedReportListInfo>
    {
        #region "Variables"

        /// <summary>
        /// Type information.
        /// </summary>
        public static TypeInfo TYPEINFO = new CMS.DataEngine.ObjectTypeInfo("reporting.savedreportlist", SavedReportInfo.TYPEINFO)
        {
            ModuleName = "cms.reporting"
        };

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public SavedReportListInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor. Creates an object from the given <see cref="DataRow"/>.
        /// </summary>
        /// <param name="dr">Data row with the object data.</param>
        public SavedReportListInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns dataset of records from query
        /// </summary>
        /// <param name="parameters">Query data parameters</param>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">TopN condition</param>
        /// <param name="columns">Columns to query</param>
        /// <param name="binaryData">Indicates whether binary data should be included in the query results</param>
        /// <param name="offset">Number of rows to be skipped (0 = turned off)</param>
        /// <param name="maxRecords">Maximum number of returned rows (0 = turned off)</param>
        /// <param name="totalRecords">Holds the total number of records for paging when the 'offset' parameter is used</param>
        protected override DataSet GetData(QueryDataParameters parameters, string where,
                                           string orderBy, int topN, string columns,
                                           bool binaryData, int offset, int maxRecords,
                                           ref int totalRecords)
        {
            // The query joins saved reports to their users, so paging, filtering and sorting act
            // on the joined rows; totalRecords is only filled for paging when offset is used.
            return SqlHelperClass.ExecuteQuery("Reporting.SavedReport.selectalljoinuser", parameters, columns, where, orderBy, topN, offset, maxRecords, ref totalRecords);
        }

        #endregion


        #region "Properties"

        /// <summary>
        /// Column names.
        /// </summary>
        public override List<string> ColumnNames
        {
            // Overridden because the columns come from three object types rather than from this
            // type's own definition.
            get
            {
                // The list is built once on first access and cached; later reads return the same
                // instance, so callers that modify it change it for every later reader.
                if (mColumnNames == null)
                {
                    // Column names are the union of the user, saved report and user settings
                    // columns, in that order, matching the rows the joined query returns. Each
                    // call to new creates an empty info object just to read its column list.
                    mColumnNames = TypeHelper.NewList(new UserInfo().ColumnNames, new SavedReportInfo().ColumnNames, new UserSettingsInfo().ColumnNames);
                }

                return mColumnNames;
            }
        }

        #endregion
    }
}
