// Stand-in for the 51Degrees device detection library (FiftyOne.Foundation): a device property.
namespace FiftyOne.Foundation.Mobile.Detection
{
    /// <summary>
    /// A device property the provider detects.
    /// </summary>
    public class Property
    {
        internal Property(string name)
        {
            Name = name;
        }


        /// <summary>
        /// Property name (the key of Request.Browser).
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// True for a property of the paid data; the stand-in detects only free ones.
        /// </summary>
        public bool IsPremium
        {
            get
            {
                return false;
            }
        }
    }
}
