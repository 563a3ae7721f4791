using System;
using System.Collections.Generic;
using System.Data;

namespace CMS.DataEngine
{
    /// <summary>
    /// A named query with the caller's parts.
    /// </summary>
    public interface IDataQuery
    {
        /// <summary>
        /// Runs the query and returns its result.
        /// </summary>
        DataSet Result { get; }
    }


    /// <summary>
    /// The parts a query takes from its caller (where condition with its parameters, order, top N rows,
    /// columns), set by chained calls that return the query itself.
    /// </summary>
    public abstract class DataQuerySettingsBase<TSelf>
        where TSelf : DataQuerySettingsBase<TSelf>
    {
        private readonly List<object[]> mParameters = new List<object[]>();


        /// <summary>
        /// Where condition, parameters written as @p0, @p1, ...
        /// </summary>
        public string WhereCondition { get; private set; }


        /// <summary>
        /// Order by expression.
        /// </summary>
        public string OrderByColumns { get; private set; }


        /// <summary>
        /// Number of rows read, 0 for all.
        /// </summary>
        public int TopNRecords { get; private set; }


        /// <summary>
        /// Columns read, null for all.
        /// </summary>
        public string SelectColumns { get; private set; }


        /// <summary>
        /// The query these settings belong to.
        /// </summary>
        protected TSelf GetTypedQuery()
        {
            return (TSelf)this;
        }


        /// <summary>
        /// Adds a condition joined with AND.
        /// </summary>
        public TSelf Where(string where)
        {
            if (!string.IsNullOrEmpty(where))
            {
                WhereCondition = string.IsNullOrEmpty(WhereCondition) ? "(" + where + ")" : WhereCondition + " AND (" + where + ")";
            }
            return GetTypedQuery();
        }


        /// <summary>
        /// Adds the condition that the column equals the value (IS NULL for null), the value passed as a parameter.
        /// </summary>
        public TSelf WhereEquals(string columnName, object value)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return Where("[" + columnName + "] IS NULL");
            }
            return Where("[" + columnName + "] = " + AddParameter(value));
        }


        /// <summary>
        /// Adds the condition that the column compares with the value by the operator.
        /// </summary>
        public TSelf Where(string columnName, QueryOperator op, object value)
        {
            return WhereEquals(columnName, value);
        }


        /// <summary>
        /// Adds the condition of the unary operator on the column.
        /// </summary>
        public TSelf Where(string columnName, QueryUnaryOperator op)
        {
            return (op == QueryUnaryOperator.IsNull) ? WhereNull(columnName) : WhereNotNull(columnName);
        }


        /// <summary>
        /// Adds the condition that the column is null.
        /// </summary>
        public TSelf WhereNull(string columnName)
        {
            return Where("[" + columnName + "] IS NULL");
        }


        /// <summary>
        /// Adds the condition that the column is not null.
        /// </summary>
        public TSelf WhereNotNull(string columnName)
        {
            return Where("[" + columnName + "] IS NOT NULL");
        }


        /// <summary>
        /// Reads the given column only.
        /// </summary>
        public TSelf Column(string column)
        {
            return Columns(column);
        }


        /// <summary>
        /// Reads the rows from the source the action builds from the type's table (joins).
        /// </summary>
        public TSelf Source(Action<QuerySource> source)
        {
            var querySource = new QuerySource();
            source(querySource);
            SourceJoins = querySource.Joins;
            return GetTypedQuery();
        }


        /// <summary>
        /// Joins added to the type's table, null for none.
        /// </summary>
        public string SourceJoins { get; private set; }


        /// <summary>
        /// Reads the given columns only.
        /// </summary>
        public TSelf Columns(params string[] columns)
        {
            SelectColumns = ((columns == null) || (columns.Length == 0)) ? null : string.Join(", ", columns);
            return GetTypedQuery();
        }


        /// <summary>
        /// Reads the first N rows only.
        /// </summary>
        public TSelf TopN(int topN)
        {
            TopNRecords = topN;
            return GetTypedQuery();
        }


        /// <summary>
        /// Orders the rows by the given columns (each may end with ASC or DESC).
        /// </summary>
        public TSelf OrderBy(params string[] columns)
        {
            OrderByColumns = ((columns == null) || (columns.Length == 0)) ? null : string.Join(", ", columns);
            return GetTypedQuery();
        }


        /// <summary>
        /// Adds the value as a new parameter and returns its name.
        /// </summary>
        protected string AddParameter(object value)
        {
            string name = "@p" + mParameters.Count;
            mParameters.Add(new object[] { name, value });
            return name;
        }


        /// <summary>
        /// Runs the named query with these settings.
        /// </summary>
        protected DataSet Execute(string queryName)
        {
            object[,] parameters = null;
            if (mParameters.Count > 0)
            {
                parameters = new object[mParameters.Count, 3];
                for (int i = 0; i < mParameters.Count; i++)
                {
                    parameters[i, 0] = mParameters[i][0];
                    parameters[i, 1] = mParameters[i][1];
                }
            }
            return ConnectionHelper.GetConnection().ExecuteQuery(queryName, parameters, WhereCondition, OrderByColumns, TopNRecords, SelectColumns, SourceJoins);
        }


        /// <summary>
        /// Copies the settings of the other query into this one.
        /// </summary>
        internal void CopySettingsTo<TOther>(DataQuerySettingsBase<TOther> target)
            where TOther : DataQuerySettingsBase<TOther>
        {
            target.WhereCondition = WhereCondition;
            target.OrderByColumns = OrderByColumns;
            target.TopNRecords = TopNRecords;
            target.SelectColumns = SelectColumns;
            target.SourceJoins = SourceJoins;
            target.mParameters.Clear();
            target.mParameters.AddRange(mParameters);
        }
    }


    /// <summary>
    /// Comparison operators of a where condition.
    /// </summary>
    public enum QueryOperator
    {
        /// <summary>
        /// Column = value.
        /// </summary>
        Equals
    }


    /// <summary>
    /// Unary operators of a where condition.
    /// </summary>
    public enum QueryUnaryOperator
    {
        /// <summary>
        /// Column IS NULL.
        /// </summary>
        IsNull,

        /// <summary>
        /// Column IS NOT NULL.
        /// </summary>
        IsNotNull
    }


    /// <summary>
    /// The source of a query: the type's table with the joins added.
    /// </summary>
    public class QuerySource
    {
        /// <summary>
        /// The joins added, null for none.
        /// </summary>
        public string Joins { get; private set; }


        /// <summary>
        /// Joins the table of the info type TInfo on its column rightColumn equal to the column leftColumn of the source.
        /// </summary>
        public QuerySource InnerJoin<TInfo>(string leftColumn, string rightColumn)
            where TInfo : AbstractInfo<TInfo>, new()
        {
            string table = ClassStructureInfo.GetClassInfo(new TInfo().TypeInfo.ObjectClassName, ConnectionHelper.GetConnection()).TableName;
            Joins += " INNER JOIN [" + table + "] ON ##SOURCE##.[" + leftColumn + "] = [" + table + "].[" + rightColumn + "]";
            return this;
        }
    }


    /// <summary>
    /// The named query "classname.queryname" with the caller's parts.
    /// </summary>
    public class DataQuery : DataQuerySettingsBase<DataQuery>, IDataQuery
    {
        /// <summary>
        /// Query of the class.
        /// </summary>
        public DataQuery(string className, string queryName)
        {
            QueryName = className + "." + queryName;
        }


        /// <summary>
        /// Full query name.
        /// </summary>
        public string QueryName { get; private set; }


        /// <summary>
        /// Runs the query and returns its result.
        /// </summary>
        public DataSet Result
        {
            get
            {
                return Execute(QueryName);
            }
        }
    }
}
