using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Events of info objects: AbstractInfo raises Insert, Update and Delete around its database
    /// change.
    /// </summary>
    public static class ObjectEvents
    {
        public static readonly AdvancedHandler<ObjectEventArgs> Insert = new AdvancedHandler<ObjectEventArgs>();

        public static readonly AdvancedHandler<ObjectEventArgs> Update = new AdvancedHandler<ObjectEventArgs>();

        public static readonly AdvancedHandler<ObjectEventArgs> Delete = new AdvancedHandler<ObjectEventArgs>();

        /// <summary>
        /// Raised when the searchable content of an object is made.
        /// </summary>
        public static readonly SimpleHandler<ObjectEventArgs> GetContent = new SimpleHandler<ObjectEventArgs>();
    }


    /// <summary>
    /// Arguments of an object event: the object and, for content events, its content.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
        public BaseInfo Object { get; set; }

        public string Content { get; set; }
    }
}
