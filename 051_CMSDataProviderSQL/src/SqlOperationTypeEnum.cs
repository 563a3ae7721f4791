using System;

namespace CMS.DataProviderSQL
{
    /// <summary>
    /// Type of the SQL operation
    /// </summary>
    public enum SqlOperationTypeEnum
    {
        /// <summary>
        /// Select operation
        /// </summary>
        SelectQuery = 1,

        /// <summary>
        /// Insert operation
        /// </summary>
        InsertQuery = 2,

        /// <summary>
        /// Update operation
        /// </summary>
        UpdateQuery = 3,

        /// <summary>
        /// Delete operation
        /// </summary>
        DeleteQuery = 4,

        /// <summary>
        /// Select operation for selecting documents
        /// </summary>
        SelectDocuments = 5,

        /// <summary>
        /// Select operation for selecting tree structure
        /// </summary>
        SearchTree = 6,

        /// <summary>
        /// Select operation for selecting all records
        /// </summary>
        SelectAll = 7,

        /// <summary>
        /// Select operation for version histories
        /// </summary>
        SelectVersions = 8,

        /// <summary>
        /// The select query of one object (same as SelectQuery).
        /// </summary>
        Select = SelectQuery,

        /// <summary>
        /// Insert query (same as InsertQuery).
        /// </summary>
        Insert = InsertQuery,

        /// <summary>
        /// Update query (same as UpdateQuery).
        /// </summary>
        Update = UpdateQuery,

        /// <summary>
        /// Delete query (same as DeleteQuery).
        /// </summary>
        Delete = DeleteQuery
    }
}
