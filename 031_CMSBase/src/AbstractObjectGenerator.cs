using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace CMS.Base
{
    /// <summary>
    /// Provides an abstract class for generating objects.
    /// </summary>
    public abstract class AbstractObjectGenerator
    {
        /// <summary>
        /// Allows to change the type used for the basic static object generator after it was used to create the first new object. This will ensure that when
        /// <see cref="Activator.CreateInstance{T}"/> is called, the settings are already updated.
        /// </summary>
        /// <remarks>
        /// This situation can happen when mixed-mode initialization is used in the application i.e. the first call of <see cref="RequestStockValue{T}.Value"/>
        /// getter happens before the application startup.
        /// </remarks>
        public static bool AllowChangeAfterUsed { get; set; }
    }
}
