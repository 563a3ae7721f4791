using CMS.Base;

namespace CMS.Base
{
    /// <summary>
    /// Provides inheritable container of objects that are propagated throughout the current context.
    /// It is intended for storing request-specific data and collecting request statistics.
    /// </summary>
    /// <typeparam name="TParent">The type to be implicitly used as a parent object in the request hierarchy tree.</typeparam>
    public class RequestContainer<TParent> : AbstractHierarchicalObject<TParent> where TParent : RequestContainer<TParent>, new()
    {
        /// <summary>
        /// Initialization of the request stock object
        /// </summary>
        private static readonly RequestStockObject<TParent> mCurrent = new RequestStockObject<TParent>("Current" + typeof(TParent).Name, c =>
        {
            // Containers created by this factory are flagged as defaults, which lets callers tell
            // them apart from ones set up explicitly.
            c.IsDefault = true;
        });


        /// <summary>
        /// Returns true if the container is created with default values
        /// </summary>
        public bool IsDefault
        {
            get;
            protected set;
        }


        /// <summary>
        /// Gets the current context.
        /// </summary>
        protected static TParent Current
        {
            get
            {
                return mCurrent;
            }
        }
        

        /// <summary>
        /// Gets current context. To ensure that this property return non-null values,
        /// call EnsureContextActivation() first.
        /// </summary>
        protected static TParent CurrentContext
        {
            get
            {
                return mCurrent;
            }
        }


        /// <summary>
        /// Clears the current request container.
        /// </summary>
        public static void Clear()                                                       
        {
            // Only the current container is reset to null here.
            mCurrent.Value = default(TParent);
        }


        /// <summary>
        /// Performs safe initialization of given value.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="value">The value variable.</param>
        /// <param name="initializer">The initialization function used to create new instance.</param>
        protected static TValue EnsureValue<TValue>(ref TValue value, System.Func<TValue> initializer) 
            where TValue : class
        {
            // The field is read once into a local, so the null check and the returned value both
            // use that same read even if the field changes meanwhile.
            TValue result = value;
            if (result == null)
            {
                // Reads and writes the caller's field directly, with no lock, so two threads that
                // both find it null can each run the initializer, and the last write wins. Each
                // caller still gets back a non-null result.
                result = value = initializer();
            }
            return result;
        }
    }
}
