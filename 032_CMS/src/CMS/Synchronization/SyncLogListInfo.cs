using System;
using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;
using CMS.Base;
using CMS.Helpers;

namespace CMS.Synchronization
{
    /// <summary>
    /// Staging synchronization log list infos holder
    /// </summary>
    public class SyncLogListInfo : AbstractInfo<SyncLogListInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public new const string OBJECT_TYPE = "staging.syncloglist";


        /// <summary>
        /// Object type info
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo("staging.syncloglist", SyncLogInfo.TYPEINFO);


        /// <summary>
        /// Default constructor
        /// </summary>
        public SyncLogListInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a SyncLogListInfo structure from the given DataRow.
        /// </summary>
        public SyncLogListInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Gets the column names from internally stored info objects.
        /// </summary>
        /// <returns>Column names of all objects</returns>
        protected override List<string> GetColumnNames()
        {
            // The combined list is built once and reused until the type's columns are invalidated.
            if ((mCombinedColumnNames == null) || (TypeInfo.ColumnsInvalidated))
            {
                // Empty instances are created only to read each type's column names.
                var synclogInfo = new SyncLogInfo();
                var serverInfo = new ServerInfo();
                var taskInfo = new StagingTaskInfo();

                // A list row joins the log record with its server and task, so its columns are the
                // union of all three.
                mCombinedColumnNames = CombineColumnNames(synclogInfo.ColumnNames, serverInfo.ColumnNames, taskInfo.ColumnNames);
            }

            return mCombinedColumnNames;
        }


        /// <summary>
        /// Returns a query for all the CMS_Staging_SyncLogList data.
        /// </summary>
        protected override IDataQuery GetDataQueryInternal()
        {
            // The list reads through the log type's "selectlog" query rather than a query of its
            // own type.
            return new DataQuery("staging.synclog", "selectlog");
        }
    }
}
