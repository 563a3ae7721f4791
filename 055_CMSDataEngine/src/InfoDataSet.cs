using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace CMS.DataEngine
{
    /// <summary>
    /// Data set whose first table's rows are read as objects of the type TInfo.
    /// </summary>
    public class InfoDataSet<TInfo> : DataSet, IEnumerable<TInfo>
        where TInfo : AbstractInfo<TInfo>, new()
    {
        private List<TInfo> mItems;


        /// <summary>
        /// Holds the tables of the given data set.
        /// </summary>
        public InfoDataSet(DataSet ds)
        {
            if (ds != null)
            {
                Merge(ds);
            }
        }


        /// <summary>
        /// The objects of the first table's rows.
        /// </summary>
        public List<TInfo> Items
        {
            get
            {
                if (mItems == null)
                {
                    var items = new List<TInfo>();
                    if (Tables.Count > 0)
                    {
                        foreach (DataRow dr in Tables[0].Rows)
                        {
                            items.Add(AbstractInfo<TInfo>.New(dr));
                        }
                    }
                    mItems = items;
                }
                return mItems;
            }
        }


        public IEnumerator<TInfo> GetEnumerator()
        {
            return Items.GetEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
