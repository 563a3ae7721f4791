using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Query for documents (View_CMS_Tree_Joined) put together by chained calls; its text (ToString) serves as a
    /// sub-query of a where condition, with the values written in it.
    /// </summary>
    public class DocumentQuery : IDataQuery
    {
        private readonly List<string> mWhere = new List<string>();
        private string mColumns = "*";


        /// <summary>
        /// Documents of all types.
        /// </summary>
        public DocumentQuery All()
        {
            return this;
        }


        /// <summary>
        /// Reads the latest (edited) version; the versions are the documents' rows here, so nothing changes.
        /// </summary>
        public DocumentQuery LatestVersion(bool latest = true)
        {
            return this;
        }


        /// <summary>
        /// Reads the given columns only.
        /// </summary>
        public DocumentQuery Columns(params string[] columns)
        {
            mColumns = string.Join(", ", columns);
            return this;
        }


        /// <summary>
        /// Documents at the alias path: the document itself (Explicit), its children (Children) or both (Section).
        /// </summary>
        public DocumentQuery Path(string aliasPath, PathTypeEnum type)
        {
            string path = WhereCondition.GetValueText(aliasPath);
            string children = "NodeAliasPath LIKE " + WhereCondition.GetValueText(aliasPath.TrimEnd('/') + "/%");
            mWhere.Add((type == PathTypeEnum.Explicit) ? "NodeAliasPath = " + path : (type == PathTypeEnum.Children) ? children : "(NodeAliasPath = " + path + " OR " + children + ")");
            return this;
        }


        /// <summary>
        /// Documents of the site.
        /// </summary>
        public DocumentQuery OnSite(int siteId, bool includeLinks = true)
        {
            mWhere.Add("NodeSiteID = " + siteId);
            return this;
        }


        /// <summary>
        /// Runs the query.
        /// </summary>
        public DataSet Result
        {
            get
            {
                return ConnectionHelper.GetConnection().ExecuteQuery(ToString(), null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery, false);
            }
        }


        /// <summary>
        /// The query text.
        /// </summary>
        public override string ToString()
        {
            return "SELECT " + mColumns + " FROM View_CMS_Tree_Joined" + ((mWhere.Count > 0) ? " WHERE " + string.Join(" AND ", mWhere) : "");
        }
    }


    /// <summary>
    /// Which documents an alias path selects.
    /// </summary>
    public enum PathTypeEnum
    {
        /// <summary>The document at the path.</summary>
        Explicit,

        /// <summary>The children of the document at the path.</summary>
        Children,

        /// <summary>The document at the path and its children.</summary>
        Section
    }
}
