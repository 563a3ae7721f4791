using System;
using System.Collections;
using System.Web;

namespace CMS.Base
{
    /// <summary>
    /// Value kept per request, in the items of the current HTTP context, or per thread outside a request.
    /// </summary>
    public class RequestStockValue<T>
    {
        [ThreadStatic]
        private static Hashtable mThreadItems;

        private readonly string mKey;
        private readonly Func<T> mInitializer;


        /// <summary>
        /// Value of the current request.
        /// </summary>
        public T Value
        {
            get
            {
                var items = Items;
                if (items.Contains(mKey))
                {
                    return (T)items[mKey];
                }

                T value = mInitializer();
                items[mKey] = value;
                return value;
            }
            set
            {
                Items[mKey] = value;
            }
        }


        private static IDictionary Items
        {
            get
            {
                var context = HttpContext.Current;
                if (context != null)
                {
                    return context.Items;
                }
                return mThreadItems ?? (mThreadItems = new Hashtable());
            }
        }


        /// <summary>
        /// Creates the value with a default.
        /// </summary>
        /// <param name="requestStockKey">Key of the value in the request items</param>
        /// <param name="defaultValue">Value of a request that set none</param>
        public RequestStockValue(string requestStockKey, T defaultValue)
            : this(requestStockKey, () => defaultValue)
        {
        }


        /// <summary>
        /// Creates the value with an initializer.
        /// </summary>
        /// <param name="requestStockKey">Key of the value in the request items</param>
        /// <param name="initializer">Creates the value of a request that set none</param>
        public RequestStockValue(string requestStockKey, Func<T> initializer)
        {
            mKey = "RequestStock|" + requestStockKey;
            mInitializer = initializer;
        }


        /// <summary>
        /// Gets the value of the current request.
        /// </summary>
        public static implicit operator T(RequestStockValue<T> value)
        {
            return value.Value;
        }
    }
}
