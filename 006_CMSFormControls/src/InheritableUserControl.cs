using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.ExtendedControls;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using System.Text;

namespace CMS.FormControls
{
    /// <summary>
    /// Control providing inheritance of a value from a parent control.
    /// When the inheritance switch is checked, the value is copied from the parent control
    /// and the decorated control is disabled.
    /// </summary>
    public class InheritableUserControl : DecoratedUserControl
    {
        #region "Private fields"

        private CheckBox mInheritedSwitch = null;
        private object mParentValue = null;
        private object mInheritingValue = null;
        private string mLabelText = ResHelper.GetString("formcontrols.inheritfromparent");

        #endregion


        #region "Public fields"

        /// <summary>
        /// FormEngineUserControl of the UIElement this UIElementUserControl is supposed to follow/inherit.
        /// </summary>
        public FormEngineUserControl ParentControl
        {
            get;
            set;
        }

        
        /// <summary>
        /// Value of the UIElement this UIElementUserControl is following.
        /// Note that when present links to the ParentControl's value, otherwise it uses a private field.
        /// </summary>
        public object ParentValue
        {
            get
            {
                // With a parent control attached its live value is used, and the private field is
                // ignored.
                return (ParentControl == null)
                        ? mParentValue
                        : ParentControl.Value;
            }
            set
            {
                mParentValue = value;

                if (ParentControl != null)
                {
                    ParentControl.Value = value;
                }
            }
        }

        
        /// <summary>
        /// Value which stands for 'inherited from parent', when UIElement value holds this value
        /// inherited value will be used.
        /// </summary>
        public object InheritingValue
        {
            get
            {
                return mInheritingValue;
            }
            set
            {
                mInheritingValue = value;
            }
        }


        /// <summary>
        /// Value of this control is computed from ParentValue and InheritingValue
        /// based on inheritance switch.
        /// </summary>
        public override object Value
        {
            get
            {
                // Valid only after OnLoad has created the switch; reading earlier throws a
                // NullReferenceException. While checked, the inheriting marker is returned, not
                // the copied parent value.
                return mInheritedSwitch.Checked ? InheritingValue : base.Value;
            }

            set
            {
                // Writing does not change the switch; the value goes to the wrapped control.
                base.Value = value;
            }
        }
        

        /// <summary>
        /// CheckBox's label text.
        /// </summary>
        public string LabelText
        {
            get
            {
                return mLabelText;
            }
            set
            {
                mLabelText = value;
            }
        }


        /// <summary>
        /// Indicates whether the inheritance is switched on or not.
        /// </summary>
        public bool InheritanceChecked
        {
            get
            {
                return mInheritedSwitch.Checked;
            }
            set
            {
                mInheritedSwitch.Checked = value;
                // Setting the flag in code does not raise CheckedChanged, so the handler is called
                // directly to keep the enabled state and value in sync; it gets null event args.
                mInheritedSwitch_CheckedChanged(mInheritedSwitch, null);
            }
        }

        #endregion


        #region "Constructor"

        /// <summary>
        /// By passing control you are enabling also inheritance feature for it.
        /// </summary>
        /// <param name="decoratedControl">Control to decorate(at the same time, enable inheritance for) .</param>
        public InheritableUserControl(FormEngineUserControl decoratedControl)
            : base(decoratedControl)
        {
        }

        #endregion


        #region "Events"

        /// <summary>
        /// Fires when inheritance switch's state changes.
        /// </summary>
        public EventHandler OnInheritanceChanged;


        /// <summary>
        /// Fires when UIElementUserControl loads.
        /// </summary>
        public EventHandler OnLoadControl;

        #endregion


        #region "Protected methods"

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The switch is created after the wrapped control is added, so it renders after it.
            LoadUserControl();
            if (OnLoadControl != null)
            {
                OnLoadControl(this, null);
            }
        }


        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);


            // Only on the first request is the switch inferred from the stored value; on postbacks
            // the posted checkbox state wins.
            if (!RequestHelper.IsPostBack())
            {
                // if current value doesn't differs from value meaning it is same as base's value
                if (CMSString.Equals(mDecoratedControl.Value, InheritingValue, x => x as string ?? string.Empty))
                {
                    InheritanceChecked = true;
                }
            }
        }

        #endregion


        #region "Private methods"

        private void LoadUserControl()
        {
            mInheritedSwitch = new CheckBox
            {
                Text = LabelText,
                AutoPostBack = true,
                CssClass = "InheritSwitch"
            };

            mInheritedSwitch.CheckedChanged += mInheritedSwitch_CheckedChanged;

            Controls.Add(mInheritedSwitch);
        }


        private void mInheritedSwitch_CheckedChanged(object sender, EventArgs e)
        {
            // While inheriting, the wrapped control is disabled and shows the parent value;
            // unchecking enables it again but keeps that value.
            mDecoratedControl.Enabled = !mInheritedSwitch.Checked;
            if (mInheritedSwitch.Checked)
            {
                mDecoratedControl.Value = ParentValue;
            }

            if (OnInheritanceChanged != null)
            {
                OnInheritanceChanged(this, e);
            }
        }

        #endregion
    }
}
