using System.Collections;

namespace CMS.DataEngine
{
    /// <summary>
    /// Settings of cloning an object.
    /// </summary>
    public class CloneSettings
    {
        /// <summary>
        /// Parameters of the clone that the object types read (e.g. "ecommerce.discountcoupon.code"), null for none.
        /// </summary>
        public Hashtable CustomParameters { get; set; }
    }
}
