using System;

namespace CMS.Base
{
    /// <summary>
    /// Object representing int value which is specific for HttpRequest
    /// </summary>
    /// <remarks>
    /// It allows to specific value for web farm and request specific settings and operator overloading for increment and decrement operators.</remarks>
    [Obsolete("Use type RequestStockValue<int> instead.")]
    public class IntRequestStockValue : RequestStockValue<int>
    {
        /// <summary>
        /// Initializes a new instance of the IntRequestStockValue class with the given request stock key and default value.
        /// </summary>
        public IntRequestStockValue(string requestStockKey, int defaultValue)
            : base(requestStockKey, defaultValue)
        {
        }


        /// <summary>
        /// Increment operator increments the value by 1.
        /// </summary>
        /// <param name="obj">IntRequestStockValue object</param>
        /// <returns>Returns IntRequestStockValue object with incremented value</returns>
        public static IntRequestStockValue operator ++(IntRequestStockValue obj)
        {
            // Changes the stored per-request value and returns the same instance, so obj++ and
            // ++obj both yield the updated object.
            obj.Value += 1;
            return obj;
        }


        /// <summary>
        /// Decrement operator decrements the value by 1.
        /// </summary>
        /// <param name="obj">IntRequestStockValue object</param>
        /// <returns>Returns IntRequestStockValue object with decremented value</returns>
        public static IntRequestStockValue operator --(IntRequestStockValue obj)
        {
            // Same as increment but subtracting one; no bounds check, so overflow follows the int
            // rules of the build.
            obj.Value -= 1;
            return obj;
        }
    }
}
