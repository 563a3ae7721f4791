using CMS.DataEngine;

namespace CMS.DataProviderSQL
{
    /// <summary>
    /// Standard queries of classes (select, selectall, insert, update, delete): the data core
    /// generates them from the class's table, so generating one removes a stored query of the same
    /// name from CMS_Query that would stand in its place.
    /// </summary>
    public static class SqlGenerator
    {
        /// <summary>
        /// Makes the generated standard query serve the class under the query name.
        /// </summary>
        /// <param name="className">Class name</param>
        /// <param name="queryName">Query name (select, selectall, insert, update, delete)</param>
        /// <param name="queryType">Type of the query</param>
        /// <param name="generateIdentity">The insert returns the new identity</param>
        public static void GenerateQuery(string className, string queryName, SqlOperationTypeEnum queryType, bool generateIdentity)
        {
            ConnectionHelper.ExecuteQuery("cms.query.deletebyname", new object[,] { { "@QueryName", className + "." + queryName, null } });
        }
    }
}
