using System;
using System.Data;

using CMS.SettingsProvider;
using CMS.Synchronization;
using System.Collections.Generic;

namespace CMS.Newsletter
{
	/// <summary>
	/// Read-only list of newsletter issues with their statistics.
	/// </summary>
	internal class IssueListInfo : SynchronizedInfo<IssueListInfo>
	{


		#region "Properties"

        /// <summary>
        /// Gets the names of the columns used for creating of the list
        /// </summary>
        public override List<string> ColumnNames
        {
            get
            {
                // The list is built on first access and reused afterwards, so later reads return
                // the same instance.
                if (mColumnNames == null)
                {
                    // These names must match the columns returned by the query, including the
                    // statistic columns such as LinkCount and IssueBounces.
                    mColumnNames = TypeHelper.NewList("IssueID", "IssueNewsletterID", "IssueSubject", "IssueMailoutTime", "IssueSentEmails", "IssueOpenedEmails", "IssueUnsubscribed", "LinkCount", "IssueBounces");
                }
                return mColumnNames;
            }
        }
        


        #endregion


		#region "Constructors"

		/// <summary>
		/// Constructor.
		/// </summary>
		public IssueListInfo() : base(TYPEINFO)
		{
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public IssueListInfo(DataRow dr) : base(TYPEINFO, dr)
		{
		}

		#endregion

        #region "Methods"
        protected override System.Data.DataSet GetData(QueryDataParameters parameters, string where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
        {
            // Every read goes through the predefined query, so where, orderBy, topN, offset and
            // maxRecords are applied there, and totalRecords comes back by reference to support
            // paging.
            return SqlHelperClass.ExecuteQuery("newsletter.issue.selectAllIssues", parameters, columns, where, orderBy, topN, offset, maxRecords, ref totalRecords);
        }
        #endregion


		#region "Type information"

		/// <summary>
		/// Object type information.
		/// </summary>
		public static TypeInfo TYPEINFO = new CMS.DataEngine.ObjectTypeInfo("cms.objectversionhistorylist", Issue.TYPEINFO);

		#endregion
	}
}
