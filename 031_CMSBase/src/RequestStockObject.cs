using System;

namespace CMS.Base
{
    /// <summary>
    /// Suits to store objector other large objects in request stock.
    /// </summary>
    /// <remarks>
    /// This is only special case of <see cref="RequestStockValue{ObjectType}"/> where initializer is <see cref="Activator.CreateInstance{T}()"/> method.
    /// </remarks>
    [Obsolete("Use RequestStockValue instead.")]
    public class RequestStockObject<ObjectType> : RequestStockValue<ObjectType> where ObjectType : new()
    {
        /// <summary>
        /// Creates the request stock object, created per request and given to the initializer.
        /// </summary>
        /// <param name="requestStockKey">Key of the object in the request items</param>
        /// <param name="initializer">Sets up each new object, may be null</param>
        public RequestStockObject(string requestStockKey, Action<ObjectType> initializer)
            : base(requestStockKey, () => CreateNew(initializer))
        {
        }


        /// <summary>
        /// Function to create new instance of the class of specified type.
        /// </summary>
        private static ObjectType CreateNew(Action<ObjectType> initializer)
        {
            // For value types default is non-null and is used as is; reference types get a new
            // instance from the parameterless constructor.
            var result = default(ObjectType) != null ? default(ObjectType) : Activator.CreateInstance<ObjectType>();

            // A null initializer is allowed and leaves the new object untouched.
            if (initializer != null)
            {
                initializer(result);
            }

            return result;
        }
    }
}
