using System;
using System.Collections.Generic;

using CMS.ExtendedControls;
using CMS.FormEngine;
using CMS.SettingsProvider;

namespace CMS.FormControls
{
    /// <summary>
    /// Supports decoration of a FormEngineUserControl using the decorator design pattern. This class should be used as a base for concrete decorators.
    /// </summary>
    public class DecoratedUserControl : FormEngineUserControl
    {
        /// <summary>
        /// Control to decorate. 
        /// </summary>
        protected FormEngineUserControl mDecoratedControl;

        #region "Properties"

        /// <summary>
        /// Form field information.
        /// </summary>
        public override FormFieldInfo FieldInfo
        {
            // Every member forwards to the wrapped control, so this wrapper keeps no state of its
            // own for these values.
            get
            {
                return mDecoratedControl.FieldInfo;
            }
            set
            {
                mDecoratedControl.FieldInfo = value;
            }
        }


        /// <summary>
        /// ID of form control element which stores value (it is called before LoadData method and after SaveData method was called).
        /// </summary>
        public override string ValueElementID
        {
            get
            {
                return mDecoratedControl.ValueElementID;
            }
        }


        /// <summary>
        /// Value of the current control.
        /// </summary>
        public override object Value
        {
            get
            {
                return mDecoratedControl.Value;
            }
            set
            {
                mDecoratedControl.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public override string Text
        {
            get
            {
                return mDecoratedControl.Text;
            }
            set
            {
                mDecoratedControl.Text = value;
            }
        }


        /// <summary>
        ///  Contains data from data container
        /// </summary>
        public override IDataContainer Data
        {
            get
            {
                return mDecoratedControl.Data;
            }
            set
            {
                mDecoratedControl.Data = value;
            }
        }


        /// <summary>
        /// Gets or sets whether the control is enabled or not.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return mDecoratedControl.Enabled;
            }
            set
            {
                mDecoratedControl.Enabled = value;
            }
        }


        /// <summary>
        /// Gets or sets whether the control stops processing. 
        /// </summary>
        public override bool StopProcessing
        {
            get
            {
                return mDecoratedControl.StopProcessing;
            }
            set
            {
                mDecoratedControl.StopProcessing = value;
            }
        }


        /// <summary>
        /// Optional parameter - value of this field is set based on parameters 'Control parameter' and 'ControlParameterFieldName'. It can contain control configuration (e.g. in categories selector dialog box has ContentBefore attribute set to value set in this parameter). 
        /// </summary>
        public override object FormControlParameter
        {
            get
            {
                return mDecoratedControl.FormControlParameter;
            }
            set
            {
                mDecoratedControl.FormControlParameter = value;
            }
        }

        
        /// <summary>
        /// ClientID of the input element. Set this property if you implement a control that is not derived from CMSUserControl in order to correctly handle resizable TextAreas.
        /// </summary>
        public override string InputClientID
        {
            get
            {
                return mDecoratedControl.InputClientID;
            }
            set
            {
                mDecoratedControl.InputClientID = value;
            }
        }

        
        /// <summary>
        /// ID of the input element. Set this property if you implement a control that is not derived from CMSUserControl in order to correctly handle resizable TextAreas (is it the ID that is used for setting the height of the textarea.
        /// </summary>
        public override string InputControlID
        {
            get
            { 
                return mDecoratedControl.InputControlID;            
            }
            set
            {
                mDecoratedControl.InputControlID = value; 
            }
        }

        /// <summary>
        /// Indicates if the field emptiness is checked.
        /// </summary>        
        public override bool CheckFieldEmptiness
        {
            get
            {
                return mDecoratedControl.CheckFieldEmptiness;
            }
            set
            {
                mDecoratedControl.CheckFieldEmptiness = value;
            }
        }


        /// <summary>
        /// Indicates if the check min max length constraint.
        /// </summary>
        public override bool CheckMinMaxLength
        {
            get
            {
                return mDecoratedControl.CheckMinMaxLength;
            }
            set
            {
                mDecoratedControl.CheckMinMaxLength = value;
            }            
        }


        /// <summary>
        /// Indicates if the regual expression check is done.
        /// </summary>
        public override bool CheckRegularExpression
        {
            get
            {
                return mDecoratedControl.CheckRegularExpression;
            }
            set
            {
                mDecoratedControl.CheckRegularExpression = value;
            }
        }


        /// <summary>
        /// Gets or sets the validation error message. The custom error message has higher priority than GetValue("ErrorMessage").
        /// </summary>
        public override string ErrorMessage
        {
            get
            {
                return mDecoratedControl.ErrorMessage;
            }
            set
            {
                mDecoratedControl.ErrorMessage = value;
            }
        }


        /// <summary>
        /// Indicates the presence of a control (field) that has a reference to the current one in its properties.
        /// </summary>
        public override bool HasDependingFields
        {
            get
            {
                return mDecoratedControl.HasDependingFields;
            }
            set
            {
                mDecoratedControl.HasDependingFields = value;
            }
        }
        #endregion
        

        #region "Mehtods"

        /// <summary>
        /// Returns multiple dimension array with field values (variant). Useful if user control represents complex UI (more than single input field).
        /// Second dimension has always 2 values (see values below).
        /// 
        /// Possible structures:
        /// 
        /// bool use2values
        /// array[3,2] = new object[3,2]; = 
        /// ["Field",  value, 
        ///  "Field2", value2,
        ///  "Field3", value3]
        /// 
        /// bool use3values
        /// array[3] = new object[3];
        /// array[0][0] = ValueElementID
        /// array[0][1] = Value
        /// array[0][2] = FieldInfo.FormFieldType;
        /// </summary>
        public override object[,] GetOtherValues()
        {
            return mDecoratedControl.GetOtherValues();          
        }


        /// <summary>
        /// Returns true if the control value is valid
        /// </summary>
        public override bool IsValid()
        {
            return mDecoratedControl.IsValid();
        }

        
        /// <summary>
        /// Retyrns <@User: @@Value@> or <@GeneralValue: @@Value@> if stringValue is true - <@[int]: @@Value@>.
        /// </summary>
        public override string GetControlInfoMarker()
        {
            return mDecoratedControl.GetControlInfoMarker();            
        }


        /// <summary>
        /// Validates macro value.
        /// </summary>
        /// <param name="macro">Macro value</param>
        /// <param name="originalValue">Original value</param>
        public override bool ValidateMacroValue(string macro, string originalValue)
        {
            return mDecoratedControl.ValidateMacroValue(macro, originalValue);
        }


        /// <summary>
        /// Returns list if field names of fields that needs spell checking.
        /// </summary>
        public override List<string> GetSpellCheckFields()
        {
            return mDecoratedControl.GetSpellCheckFields();            
        }


        /// <summary>
        /// Gets the WHERE condition created by the WhereConditionBuilder.
        /// </summary>
        public override string GetWhereCondition()
        {
            return mDecoratedControl.GetWhereCondition();
        }
        #endregion


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="decoratedControl">Control to decorate.</param>
        public DecoratedUserControl(FormEngineUserControl decoratedControl)
         {
             // The null check lets every forwarding member use mDecoratedControl without checking
             // it.
             if (decoratedControl == null)
             {
                 throw new ArgumentNullException("decoratedControl");
             }

             mDecoratedControl = decoratedControl;
         }

        /// <summary>
        /// OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The wrapped control joins the tree only at load, so before that it has no parent and
            // no view state of its own.
            this.Controls.Add(mDecoratedControl);
            base.OnLoad(e);
        }
    }
}
