using System.Data;

using CMS.GlobalHelper;
using CMS.FormEngine;
using CMS.Helpers;
using CMS.PortalControls;
using CMS.PortalEngine;


namespace CMS.PortalControls
{
    /// <summary>
    /// Represents the abstract webpart with wireframe control type capability.
    /// </summary>
    public class CMSAbstractWireframeWebPart : CMSAbstractWebPart
    {
        #region "Properties"

        /// <summary>
        /// Gets or sets the ControlType web part property.
        /// </summary>
        protected string ControlType
        {
            get
            {
                // Falls back to the field's default from the web part form definition when the
                // property has not been set yet.
                return ValidationHelper.GetString(GetSettingValue("ControlType"), string.Empty);
            }
            set
            {
                SetValue("ControlType", value);
            }
        }

        #endregion


        #region "Ancestral methods"

        /// <summary>
        /// Returns the setting default value of the given property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>        
        private object GetSettingValue(string propertyName)
        {
            // Try to get property value
            object value = GetValue(propertyName);

            // If the value is null, try to get webpart data row to fill default value for properties that are not set yet
            if (value == null)
            {
                // Get info and data
                FormInfo fi = PartInfo.GetWebPartFormInfo();
                // A data row is created and filled with defaults only to resolve defaults. The
                // returned value is taken from that data row.
                DataRow dr = fi.GetDataRow(true);

                // Fill the row with default values
                fi.LoadDefaultValues(dr, true);

                // Get form field info for corresponding property name
                FormFieldInfo ffi = fi.GetFormField(propertyName);
                // If the form has no field with this name, the original null value is returned.
                if (ffi != null)
                {
                    return dr[propertyName];
                }
            }

            // Non-null stored values are returned unchanged, even empty strings.
            return value;
        }

        #endregion
    }
}
