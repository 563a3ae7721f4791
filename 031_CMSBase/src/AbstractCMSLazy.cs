using System;

namespace CMS.Base
{
    /// <summary>
    /// Non-generic class for wider polymorphism.
    /// </summary>
    [Obsolete("Class was not designed to be used in custom code and will be removed.")]
    public abstract class AbstractCMSLazy
    {
        /// <summary>
        /// Resets the value.
        /// </summary>
        public abstract void Reset();


        /// <summary>
        /// Resets given objects.
        /// </summary>
        /// <param name="objects">Objects to reset</param>
        public static void ResetObjects(params AbstractCMSLazy[] objects)
        {
            // Objects are reset in the order given; a null element throws and stops the remaining
            // resets.
            foreach (AbstractCMSLazy obj in objects)
            {
                obj.Reset();
            }
        }
    }
}
