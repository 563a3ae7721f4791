using System.Collections;
using System.Collections.Generic;

namespace CMS.DataEngine
{
    /// <summary>
    /// Collection of objects read lazily with a where condition, order, top N and columns; changing any
    /// of them drops the items read so far.
    /// </summary>
    public abstract class AbstractObjectCollection : IEnumerable
    {
        private string mWhereCondition;
        private string mOrderBy;
        private int mTopN;
        private string mColumns;
        private List<object> mItems;


        /// <summary>
        /// Where condition of the collection.
        /// </summary>
        public string WhereCondition
        {
            get
            {
                return mWhereCondition;
            }
            set
            {
                mWhereCondition = value;
                mItems = null;
            }
        }


        /// <summary>
        /// Order by expression of the collection.
        /// </summary>
        public string OrderBy
        {
            get
            {
                return mOrderBy;
            }
            set
            {
                mOrderBy = value;
                mItems = null;
            }
        }


        /// <summary>
        /// Number of items read, 0 for all.
        /// </summary>
        public int TopN
        {
            get
            {
                return mTopN;
            }
            set
            {
                mTopN = value;
                mItems = null;
            }
        }


        /// <summary>
        /// Columns read, null or empty for all.
        /// </summary>
        public string Columns
        {
            get
            {
                return mColumns;
            }
            set
            {
                mColumns = value;
                mItems = null;
            }
        }


        /// <summary>
        /// The collection is only read, its items are not meant to be saved.
        /// </summary>
        public bool EnforceReadOnlyDataAccess { get; set; }


        /// <summary>
        /// New collection of the same kind with the same settings, not read yet.
        /// </summary>
        public AbstractObjectCollection CloneCollection()
        {
            AbstractObjectCollection clone = CreateNewCollection();
            clone.mWhereCondition = mWhereCondition;
            clone.mOrderBy = mOrderBy;
            clone.mTopN = mTopN;
            clone.mColumns = mColumns;
            clone.EnforceReadOnlyDataAccess = EnforceReadOnlyDataAccess;
            return clone;
        }


        /// <summary>
        /// Drops the items read so far; the next enumeration reads them again.
        /// </summary>
        protected void ClearItems()
        {
            mItems = null;
        }


        /// <summary>
        /// New empty collection of the same kind over the same objects.
        /// </summary>
        protected abstract AbstractObjectCollection CreateNewCollection();


        /// <summary>
        /// Reads the items with the current settings.
        /// </summary>
        protected abstract IEnumerable<object> LoadItems();


        /// <summary>
        /// Number of items.
        /// </summary>
        public int Count
        {
            get
            {
                EnsureItems();
                return mItems.Count;
            }
        }


        /// <summary>
        /// Whether the items are read by pages (they are read whole here).
        /// </summary>
        public bool AllowPaging { get; set; }


        /// <summary>
        /// Whether the binary data of the items is read.
        /// </summary>
        public bool LoadBinaryData { get; set; }


        /// <summary>
        /// Sets the items instead of reading them.
        /// </summary>
        public void Load(IEnumerable<object> items)
        {
            mItems = new List<object>(items);
        }


        private void EnsureItems()
        {
            if (mItems == null)
            {
                mItems = new List<object>(LoadItems());
            }
        }


        public IEnumerator GetEnumerator()
        {
            if (mItems == null)
            {
                mItems = new List<object>(LoadItems());
            }
            return mItems.GetEnumerator();
        }
    }
}
