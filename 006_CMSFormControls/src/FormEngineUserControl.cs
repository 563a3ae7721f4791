using System;
using System.Collections.Generic;

using CMS.ExtendedControls;
using CMS.FormEngine;
using CMS.SettingsProvider;

namespace CMS.FormControls
{
    /// <summary>
    /// User control editing the value of a form field.
    /// </summary>
    public class FormEngineUserControl : AbstractUserControl
    {
        private object mValue;
        private bool mEnabled = true;


        /// <summary>Field the control edits.</summary>
        public virtual FormFieldInfo FieldInfo { get; set; }

        /// <summary>Client ID of the element holding the value.</summary>
        public virtual string ValueElementID => ClientID;

        /// <summary>Value of the field.</summary>
        public virtual object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>Value as text.</summary>
        public virtual string Text
        {
            get { return Convert.ToString(Value); }
            set { Value = value; }
        }

        /// <summary>Data of the edited object.</summary>
        public virtual IDataContainer Data { get; set; }

        /// <summary>True if the value can be edited.</summary>
        public virtual bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        /// <summary>True to stop processing the control.</summary>
        public virtual bool StopProcessing { get; set; }

        /// <summary>Parameter of the control.</summary>
        public virtual object FormControlParameter { get; set; }

        /// <summary>Client ID of the input element.</summary>
        public virtual string InputClientID { get; set; }

        /// <summary>ID of the input control.</summary>
        public virtual string InputControlID { get; set; }

        /// <summary>True to check that a required field is not empty.</summary>
        public virtual bool CheckFieldEmptiness { get; set; } = true;

        /// <summary>True to check the minimal and maximal length.</summary>
        public virtual bool CheckMinMaxLength { get; set; }

        /// <summary>True to check the regular expression.</summary>
        public virtual bool CheckRegularExpression { get; set; }

        /// <summary>Error message of an invalid value.</summary>
        public virtual string ErrorMessage { get; set; }

        /// <summary>True if other fields depend on this one.</summary>
        public virtual bool HasDependingFields { get; set; }


        /// <summary>
        /// Values of other columns the control sets (name, value), or null.
        /// </summary>
        public virtual object[,] GetOtherValues()
        {
            return null;
        }


        /// <summary>
        /// True if the value is valid.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }


        /// <summary>
        /// Marker of the control in the rendered form, empty for none.
        /// </summary>
        public virtual string GetControlInfoMarker()
        {
            return "";
        }


        /// <summary>
        /// True if the macro value may be stored in place of the original value.
        /// </summary>
        public virtual bool ValidateMacroValue(string macro, string originalValue)
        {
            return true;
        }


        /// <summary>
        /// Client IDs of the fields to check spelling in, or null.
        /// </summary>
        public virtual List<string> GetSpellCheckFields()
        {
            return null;
        }


        /// <summary>
        /// Where condition of a filter control, or null.
        /// </summary>
        public virtual string GetWhereCondition()
        {
            return null;
        }
    }
}
