using System.Collections.Generic;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Context object whose properties are read by name (module contexts, macro sources).
    /// </summary>
    public interface IContext
    {
        /// <summary>
        /// Names of the properties.
        /// </summary>
        IEnumerable<string> Properties { get; }

        /// <summary>
        /// Value of the property, null for an unknown name.
        /// </summary>
        object GetProperty(string name);

        /// <summary>
        /// Gets the value of the property, returns false for an unknown name. In virtual mode a null value becomes the default of the property's type.
        /// </summary>
        bool TryGetProperty(string name, out object value, bool virtualMode);
    }
}
