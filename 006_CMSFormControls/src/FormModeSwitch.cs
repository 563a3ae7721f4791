using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using CMS.ExtendedControls;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.FormControls;

namespace CMS.FormControls
{
    /// <summary>
    /// Class FormModeSwitch for simple mode support.
    /// </summary>
    [ToolboxData("<{0}:FormModeSwitch runat=server></{0}:FormModeSwitch>")]
    [ToolboxItem(typeof(System.Web.UI.Design.WebControlToolboxItem))]
    public class FormModeSwitch : WebControl, INamingContainer
    {
        #region "Private members"

        /// <summary>
        /// Forms holder.
        /// </summary>
        private readonly List<BasicForm> forms = new List<BasicForm>();

        /// <summary>
        /// Simple mode link.
        /// </summary>
        private CMS.ExtendedControls.LocalizedLinkButton mSimpleModeLink;

        /// <summary>
        /// Advanced mode link.
        /// </summary>
        private CMS.ExtendedControls.LocalizedLinkButton mAdvancedModeLink;

        /// <summary>
        /// Indicates whether the switch should be visible.
        /// </summary>
        private bool mVisible;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Simple mode link.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public CMS.ExtendedControls.LocalizedLinkButton SimpleModeLink
        {
            get
            {
                if (mSimpleModeLink == null)
                {
                    mSimpleModeLink = new CMS.ExtendedControls.LocalizedLinkButton
                    {
                        ID = "lnkSimple",
                        ResourceString = "fieldeditor.tabs.simplifiedmode"
                    };
                }
                return mSimpleModeLink;
            }
            set
            {
                mSimpleModeLink = value;
            }
        }


        /// <summary>
        /// Advanced mode link.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public CMS.ExtendedControls.LocalizedLinkButton AdvancedModeLink
        {
            get
            {
                if (mAdvancedModeLink == null)
                {
                    mAdvancedModeLink = new CMS.ExtendedControls.LocalizedLinkButton
                    {
                        ID = "lnkAdvanced",
                        ResourceString = "fieldeditor.tabs.advancedmode"
                    };
                }
                return mAdvancedModeLink;
            }
            set
            {
                mAdvancedModeLink = value;
            }
        }


        /// <summary>
        /// Current mode.
        /// </summary>
        public bool SimpleMode
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets minimum of items that need to be shown to and the toggler.
        /// </summary>
        /// <remarks>
        /// For example if MinItemsToAllowSwitch = 3 and form has 3 or less items, then simple/advnaced toggler
        /// will be hidden
        /// </remarks>
        public int MinItemsToAllowSwitch
        {
            get;
            set;
        }
        #endregion


        /// <summary>
        /// Create child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Clearing first keeps repeated calls, such as the one after each click, from leaving
            // both links in the tree.
            this.Controls.Clear();

            // Only the link for the other mode is shown, so clicking it always switches away from
            // the current mode.
            if (SimpleMode)
            {
                Controls.Add(GetAdvancedModeLink());
            }
            else
            {
                Controls.Add(GetSimpleModeLink());
            }
        }


        #region "Protected methods"

        /// <summary>
        /// Returns simple mode link to display.
        /// </summary>
        private LinkButton GetSimpleModeLink()
        {
            // The handler is attached again on every child rebuild; each rebuild removes this link
            // from the tree or puts it back.
            SimpleModeLink.Click += link_Click;
            return SimpleModeLink;
        }


        /// <summary>
        /// Returns advanced mode link to display.
        /// </summary>
        private LinkButton GetAdvancedModeLink()
        {
            AdvancedModeLink.Click += link_Click;
            return AdvancedModeLink;
        }


        /// <summary>
        /// Raises the load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A click on a switch link only needs the data reloaded here; the mode change and full
            // reload follow in link_Click after the postback event fires.
            if (CausedPostBack())
            {
                // Form state is cleared first so values posted under the old mode are not restored
                // into the new layout.
                forms.ForEach(x => x.ClearState());       // Clear form state
                ReloadData();
            }
            else
            {
                ReloadForms();
            }
        }


        /// <summary>
        /// Returns information whether form causes postback.
        /// </summary>
        public bool CausedPostBack()
        {
            EnsureChildControls();

            if (RequestHelper.IsPostBack())
            {
                // Only the two switch links count; a postback raised by any other control returns
                // false.
                return RequestHelper.CausedPostback(AdvancedModeLink, SimpleModeLink);
            }

            return false;
        }


        /// <summary>
        /// OnPreRender event handler.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Bitwise & on bools evaluates both sides; the switch shows only when ReloadForms
            // allowed it and the control is enabled.
            Visible = mVisible & IsEnabled;
        }


        protected override void OnDataBinding(EventArgs e)
        {
            // Ensure child controles for switch
            EnsureChildControls();

            base.OnDataBinding(e);
        }
        #endregion


        #region "Event handlers"

        /// <summary>
        /// Raised when button is clicked. Changes mode.
        /// </summary>
        private void link_Click(object sender, EventArgs e)
        {
            // Change mode
            SimpleMode = !SimpleMode;

            // Reload forms
            ReloadForms();

            // Reload switch
            CreateChildControls();
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Adds form to toggler.
        /// </summary>
        /// <param name="form">Form control</param>
        public void AddForm(BasicForm form)
        {
            forms.Add(form);
        }


        /// <summary>
        /// Reloads forms and sets correct mode.
        /// </summary>
        public void ReloadForms()
        {
            // Show only if there are some advanced items
            mVisible = forms.Any(x => x.AllowModeSwitch && ContainsAdvancedItems(x.FormInformation));
            // A single form with too few fields hides the switch and forces full mode for every
            // form.
            var tooFewItems = forms.Any(x => HasTooFewItems(x.FormInformation));
            mVisible &= !tooFewItems;

            Visible = mVisible;

            forms.ForEach(x =>
            {
                // With too few fields the forms stay in advanced mode even when SimpleMode is
                // true.
                x.IsSimpleMode = !tooFewItems && SimpleMode;
                x.ProcessSimpleModeVisibility();
                x.ReloadData();
            });
        }


        /// <summary>
        /// Reloads forms data.
        /// </summary>
        public void ReloadData()
        {
            forms.ForEach(x => x.ReloadData());
        }


        /// <summary>
        /// Determines whether form contains advnaced items.
        /// </summary>
        /// <param name="formInfo">Form information</param>
        private bool ContainsAdvancedItems(FormInfo formInfo)
        {
            if (formInfo == null)
            {
                return false;
            }

            return formInfo.ItemsList.OfType<FormFieldInfo>().Any(y => y.Visible && !y.DisplayInSimpleMode);
        }

        
        /// <summary>
        /// Determines whether form contains at most MinItemsToAllowSwitch visible items. 
        /// </summary>
        /// <param name="formInfo">Form information</param>
        private bool HasTooFewItems(FormInfo formInfo)
        {
            if (formInfo == null)
            {
                return false;
            }

            // The limit is inclusive: with MinItemsToAllowSwitch 3, a form with 3 visible fields
            // counts as too few and 4 does not.
            return formInfo.ItemsList.OfType<FormFieldInfo>().Where(y => y.Visible).Count() <= MinItemsToAllowSwitch;
        }
        #endregion


        #region "State management"

        /// <summary>
        /// Load ViewState.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            // The layout must match SaveViewState: index 0 holds the base state, index 1 holds
            // SimpleMode.
            object[] state = (object[])savedState;
            if (state[0] != null)
            {
                base.LoadViewState(state[0]);
            }
            if (state[1] != null)
            {
                SimpleMode = (bool)state[1];
            }
        }


        /// <summary>
        /// SaveViewState.
        /// </summary>
        protected override object SaveViewState()
        {
            return new object[] { 
                                base.SaveViewState(),                             
                                SimpleMode };

        }

        #endregion
    }
}
