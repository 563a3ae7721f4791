using System;
using System.Collections.Generic;

namespace CMS.Base
{
    /// <summary>
    /// Named items that modules add to the list of the type TParent (for example named macro resolvers),
    /// each created on its first use.
    /// </summary>
    /// <typeparam name="TParent">Type that owns the list</typeparam>
    /// <typeparam name="TItem">Type of the items</typeparam>
    public static class ExtendList<TParent, TItem>
    {
        private static readonly Dictionary<string, Lazy<TItem>> mItems = new Dictionary<string, Lazy<TItem>>(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// Adds the item of the name; its value is given by the WithLazyInitialization of the result.
        /// </summary>
        /// <param name="name">Item name</param>
        public static ExtendListItem With(string name)
        {
            return new ExtendListItem(name);
        }


        /// <summary>
        /// The item of the name (created on the first call), or the default of TItem when none was added.
        /// </summary>
        /// <param name="name">Item name</param>
        public static TItem Get(string name)
        {
            Lazy<TItem> item;
            lock (mItems)
            {
                if ((name == null) || !mItems.TryGetValue(name, out item))
                {
                    return default(TItem);
                }
            }
            return item.Value;
        }


        /// <summary>
        /// Item being added to the list.
        /// </summary>
        public class ExtendListItem
        {
            private readonly string mName;


            internal ExtendListItem(string name)
            {
                mName = name;
            }


            /// <summary>
            /// Sets the function that creates the item on its first use.
            /// </summary>
            /// <param name="initializer">Creates the item</param>
            public void WithLazyInitialization(Func<TItem> initializer)
            {
                lock (mItems)
                {
                    mItems[mName] = new Lazy<TItem>(initializer);
                }
            }
        }
    }
}
