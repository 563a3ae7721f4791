using System;

using CMS.DataEngine;
using CMS.SettingsProvider;


namespace CMS.UIControls
{
    /// <summary>
    /// Object type driven interface
    /// </summary>
    public interface IObjectTypeDriven
    {
        /// <summary>
        /// Object type
        /// </summary>
        string ObjectType
        {
            // Implementers let callers both read and assign the object type.
            get;
            set;
        }
    }
}
