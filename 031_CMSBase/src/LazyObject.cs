using System;

namespace CMS.Base
{
    /// <summary>
    /// Suits to store objector other large objects in lazy container.
    /// </summary>
    /// <remarks>
    /// This is only special case of <see cref="CMSLazy{T}"/> where initializer is <see cref="Activator.CreateInstance{T}()"/> method.
    /// </remarks>
    [Obsolete("Class was not designed to be used in custom code and will be removed.")]
    public class LazyObject<ObjectType> : CMSLazy<ObjectType> where ObjectType : new()
    {
        /// <summary>
        /// Creates new lazy data object
        /// </summary>
        public LazyObject()
            : base(() => default(ObjectType) != null ? default(ObjectType) : Activator.CreateInstance<ObjectType>(), default(ObjectType))
        {
        }
    }
}
