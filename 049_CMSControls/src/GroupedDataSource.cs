using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CMS.GlobalHelper;

namespace CMS.Controls
{
    /// <summary>
    /// Data grouped by the value of a column.
    /// </summary>
    public interface IGroupedData
    {
        /// <summary>
        /// Items of the group (rows whose column has the value), or null for none.
        /// </summary>
        IList GetItems(int groupValue);
    }


    /// <summary>
    /// Rows of the first table of a data set grouped by an integer column (e.g. documents by NodeParentID), in the order of the table's default view.
    /// </summary>
    public class GroupedDataSource : IGroupedData
    {
        private readonly Dictionary<int, List<DataRowView>> mGroups = new Dictionary<int, List<DataRowView>>();


        /// <summary>
        /// Groups the rows of the data set's first table by the column.
        /// </summary>
        public GroupedDataSource(DataSet ds, string groupColumn)
        {
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                return;
            }
            foreach (DataRowView row in ds.Tables[0].DefaultView)
            {
                int key = ValidationHelper.GetInteger(row[groupColumn], 0);
                List<DataRowView> group;
                if (!mGroups.TryGetValue(key, out group))
                {
                    mGroups[key] = group = new List<DataRowView>();
                }
                group.Add(row);
            }
        }


        /// <summary>
        /// Rows of the group, or null for none.
        /// </summary>
        public List<DataRowView> GetGroupView(int groupValue)
        {
            List<DataRowView> group;
            return mGroups.TryGetValue(groupValue, out group) ? group : null;
        }


        /// <summary>
        /// Rows (DataRow) of the group, or null for none.
        /// </summary>
        public IList GetItems(int groupValue)
        {
            return GetGroupView(groupValue)?.Select(r => r.Row).ToList();
        }
    }
}
