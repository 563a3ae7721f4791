using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CMS.FormEngine;

namespace CMS.FormControls
{
    /// <summary>
    /// Base class for forms.
    /// </summary>
    public abstract class CMSBaseForm : CMS.ExtendedControls.CMSWebControl, INamingContainer
    {
        #region "Events"

        /// <summary>
        /// Event raised before loading the data.
        /// </summary>
        public event EventHandler OnBeforeDataLoad;


        /// <summary>
        /// Event raised after loading the data.
        /// </summary>
        public event EventHandler OnAfterDataLoad;


        /// <summary>
        /// Event raised before the form is validated.
        /// </summary>
        public event EventHandler OnBeforeValidate;


        /// <summary>
        /// Event raised after the form is validated.
        /// </summary>
        public event EventHandler OnAfterValidate;


        /// <summary>
        /// Event raised before the data is saved.
        /// </summary>
        public event EventHandler OnBeforeSave;


        /// <summary>
        /// Event raised after the data is saved.
        /// </summary>
        public event EventHandler OnAfterSave;


        /// <summary>
        /// Event raised if the form validation fails.
        /// </summary>
        public event EventHandler OnValidationFailed;

        #endregion


        #region "Variables"

        /// <summary>
        /// Basic form.
        /// </summary>
        protected BasicForm mBasicForm;

        /// <summary>
        /// Stop processing flag.
        /// </summary>
        protected bool mStopProcessing;

        /// <summary>
        /// Messages placeholder
        /// </summary>
        protected CMS.ExtendedControls.MessagesPlaceHolder mMessagesPlaceHolder = null;

        /// <summary>
        /// If true, 'pM' placeholder is added at form's load.
        /// </summary>
        private bool addMessagesPlaceholder = false;

        /// <summary>
        /// Validation error message
        /// </summary>
        protected string mValidationErrorMessage = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Basic form
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicForm BasicForm
        {
            // Reading the property forces CreateChildControls first, so a subclass that builds
            // mBasicForm there is never seen as null by callers.
            get
            {
                // Ensure controls are loaded
                this.EnsureChildControls();
                return this.mBasicForm;
            }
            set
            {
                this.mBasicForm = value;
            }
        }


        /// <summary>
        /// Form mode.
        /// </summary>
        [Category("Behavior"), Description("Form mode - insert or update.")]
        public virtual CMS.ExtendedControls.FormModeEnum FormMode
        {
            get
            {
                // An empty or missing value falls back to Update and is written back, so later
                // reads and postbacks see the same mode without this check firing again.
                if (this.ViewState["FormMode"] == null || Convert.ToString(this.ViewState["FormMode"]) == "")
                {
                    this.ViewState["FormMode"] = CMS.ExtendedControls.FormModeEnum.Update;
                }
                // The cast assumes the stored object is a FormModeEnum; a string or number placed
                // in ViewState under this key would throw here.
                return (CMS.ExtendedControls.FormModeEnum)this.ViewState["FormMode"];
            }
            set
            {
                this.ViewState["FormMode"] = value;
            }
        }


        /// <summary>
        /// Stop processing.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool StopProcessing
        {
            get
            {
                return mStopProcessing;
            }
            set
            {
                mStopProcessing = value;
            }
        }


        /// <summary>
        /// Site name.
        /// </summary>
        public string SiteName
        {
            get
            {
                // A stored value that is only whitespace counts as unset, so the site from the
                // current context is used instead.
                if (this.ViewState["SiteName"] != null)
                {
                    string value = Convert.ToString(this.ViewState["SiteName"]);
                    if (!String.IsNullOrEmpty(value.Trim()))
                    {
                        return value;
                    }
                }

                // Get from current cms context
                if (this.Context != null && CMS.CMSHelper.CMSContext.CurrentSite != null)
                {
                    return CMS.CMSHelper.CMSContext.CurrentSiteName;
                }
                return "";
            }
            set
            {
                this.ViewState["SiteName"] = value;
            }
        }


        /// <summary>
        /// Info label.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Label InfoLabel
        {
            get
            {
                // Reading this label may create a new messages placeholder as a side effect; see
                // MessagesPlaceHolder.
                return MessagesPlaceHolder.InfoLabel;
            }
        }


        /// <summary>
        /// Error label.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Label ErrorLabel
        {
            get
            {
                return MessagesPlaceHolder.ErrorLabel;
            }
        }


        /// <summary>
        /// MessagesPlaceHolder
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual CMS.ExtendedControls.MessagesPlaceHolder MessagesPlaceHolder
        {
            get
            {
                // The lookup runs once; the first non-null result is cached in
                // mMessagesPlaceHolder and reused for the life of the control.
                if (mMessagesPlaceHolder == null)
                {
                    // Find messages placeholder in parent
                    if (!this.IsLiveSite)
                    {
                        // First look for a placeholder in the direct parents
                        if (this.Parent != null)
                        {
                            // Only direct siblings are scanned, not deeper descendants; the first
                            // placeholder found wins and ends the search at once.
                            var controls = this.Parent.Controls;

                            foreach (object o in controls)
                            {
                                var mph = o as CMS.ExtendedControls.MessagesPlaceHolder;
                                if (mph != null)
                                {
                                    mMessagesPlaceHolder = mph;

                                    // Use this messages holder
                                    return mMessagesPlaceHolder;
                                }
                            }
                        }

                        // Otherwise use the placeholder from the page
                        var adminPage = this.Page as CMS.ExtendedControls.IAdminPage;
                        if (adminPage != null)
                        {
                            // The page placeholder only serves as the fallback passed into the
                            // parent search below, which can still replace it with one found on an
                            // enclosing user control.
                            mMessagesPlaceHolder = adminPage.MessagesPlaceHolder;
                        }

                        // Or search in all the parents if none was found in the direct parents
                        mMessagesPlaceHolder = CMS.ExtendedControls.ControlsHelper.GetParentProperty<CMS.ExtendedControls.AbstractUserControl, CMS.ExtendedControls.MessagesPlaceHolder>(this, s => s.MessagesPlaceHolder, mMessagesPlaceHolder);
                    }

                    // If MessagesPlaceHolder stays null, create a new one
                    if (mMessagesPlaceHolder == null)
                    {
                        // Automatically add the information to the form
                        mMessagesPlaceHolder = CreateMessagesPlaceHolder();
                        this.addMessagesPlaceholder = true;
                    }
                }

                return mMessagesPlaceHolder;
            }
            set
            {
                mMessagesPlaceHolder = value;
            }
        }


        /// <summary>
        /// Error validation message.
        /// </summary>
        public virtual string ValidationErrorMessage
        {
            get
            {
                // Clean validation message
                if (String.IsNullOrEmpty(mValidationErrorMessage))
                {
                    // Without an HTTP context the resource lookup for the default text cannot run,
                    // so null is returned instead.
                    if (System.Web.HttpContext.Current == null)
                    {
                        return null;
                    }
                    return DefaultValidationErrorMessage;
                }
                return mValidationErrorMessage;
            }
            set
            {
                mValidationErrorMessage = value;
            }
        }


        /// <summary>
        /// Default error validation message
        /// </summary>
        public virtual string DefaultValidationErrorMessage
        {
            get
            {
                return CMS.GlobalHelper.ResHelper.GetString("general.errorvalidationerror");
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// The fixed ID keeps the placeholder's client ID stable across postbacks, so its view
        /// state and persisted messages map back to it.
        /// </summary>
        protected virtual CMS.ExtendedControls.MessagesPlaceHolder CreateMessagesPlaceHolder()
        {
            CMS.ExtendedControls.MessagesPlaceHolder mph = new CMS.ExtendedControls.MessagesPlaceHolder();
            mph.ID = "pM";
            mph.IsLiveSite = IsLiveSite;

            return mph;
        }


        /// <summary>
        /// Load form.
        /// </summary>
        protected virtual void LoadForm()
        {
            // Reading the property comes first because it is what decides whether a new
            // placeholder must be added.
            var mph = MessagesPlaceHolder;
            if (addMessagesPlaceholder)
            {
                // A created placeholder gets basic styles only on the live site, matching the
                // IsLiveSite flag copied in CreateMessagesPlaceHolder.
                mph.BasicStyles = IsLiveSite;
                Controls.Add(mph);
            }
        }


        /// <summary>
        /// Invoke OnBeforeValidate event.
        /// </summary>
        protected virtual void InvokeOnBeforeValidateEvent()
        {
            if (OnBeforeValidate != null)
            {
                OnBeforeValidate(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Invoke OnAfterValidate event.
        /// </summary>
        protected virtual void InvokeOnAfterValidateEvent()
        {
            if (OnAfterValidate != null)
            {
                OnAfterValidate(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Invoke OnValidationFailed event.
        /// </summary>
        protected virtual void InvokeOnValidationFailedEvent()
        {
            // Add to the begin of the error
            PrependError(ValidationErrorMessage, "<br /><br />");

            if (OnValidationFailed != null)
            {
                OnValidationFailed(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Invoke OnBeforeSave event.
        /// </summary>
        protected virtual void InvokeOnBeforeSave()
        {
            if (OnBeforeSave != null)
            {
                OnBeforeSave(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Invoke OnAfterSave event.
        /// </summary>
        protected virtual void InvokeOnAfterSave()
        {
            if (OnAfterSave != null)
            {
                OnAfterSave(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Invoke OnBeforeDataLoad event.
        /// </summary>
        protected virtual void InvokeOnBeforeDataLoad()
        {
            if (OnBeforeDataLoad != null)
            {
                OnBeforeDataLoad(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Invoke OnAfterDataLoad event.
        /// </summary>
        protected virtual void InvokeOnAfterDataLoad()
        {
            if (OnAfterDataLoad != null)
            {
                OnAfterDataLoad(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Shows document data saved message.
        /// </summary>
        public virtual void ShowChangesSaved()
        {
            ShowConfirmation(null);
        }


        /// <summary>
        /// Shows document data saved message with custom text.
        /// </summary>
        /// <param name="text">Text to show. Null to show default text.</param>
        public virtual void ShowConfirmation(string text)
        {
            ShowConfirmation(text, false);
        }


        /// <summary>
        /// Shows document data saved message with custom text.
        /// </summary>
        /// <param name="text">Text to show. Null to show default text.</param>
        /// <param name="persistent">If true, the message will is stored to session and it is shown after the next postback.</param>
        public virtual void ShowConfirmation(string text, bool persistent)
        {
            // MessagesPlaceHolder creates one when none is found, so this throw is reached only
            // when a subclass override returns null.
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.ShowConfirmation(text, persistent);
            }
            else
            {
                throw new Exception("[CMSBaseForm.ShowConfirmation]: Missing messages placeholder.");
            }
        }

       
        /// <summary>
        /// Shows info message
        /// </summary>
        /// <param name="text">Text to show</param>
        public virtual void ShowInformation(string text)
        {
            ShowInformation(text, null);
        }


        /// <summary>
        /// Shows info message
        /// </summary>
        /// <param name="text">Text to show</param>
        /// <param name="tooltipText">Tooltip to show</param>
        public virtual void ShowInformation(string text, string tooltipText)
        {
            // Information shown through the shorter overloads is not persistent, like
            // ShowConfirmation(text).
            ShowInformation(text, tooltipText, false);
        }


        /// <summary>
        /// Shows info message
        /// </summary>
        /// <param name="text">Text to show</param>
        /// <param name="tooltipText">Tooltip to show</param>
        /// <param name="persistent">If true, the message will is stored to session and it is shown after the next postback.</param>
        public virtual void ShowInformation(string text, string tooltipText, bool persistent)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.ShowInformation(text, tooltipText, persistent);
            }
            else
            {
                throw new Exception("[CMSBaseForm.ShowInformation]: Missing messages placeholder.");
            }
        }


        /// <summary>
        /// Shows error message.
        /// </summary>
        /// <param name="text">Text to show</param>
        public virtual void ShowError(string text)
        {
            ShowError(text, null, null);
        }


        /// <summary>
        /// Shows error message.
        /// </summary>
        /// <param name="text">Text to show</param>
        /// <param name="description">Description to show</param>
        /// <param name="tooltipText">Tooltip to show</param>
        public virtual void ShowError(string text, string description, string tooltipText)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.ShowError(text, description, tooltipText);
            }
            else
            {
                throw new Exception("[CMSBaseForm.ShowError]: Missing messages placeholder.");
            }
        }


        /// <summary>
        /// Shows warning message.
        /// </summary>
        /// <param name="text">Text to show</param>
        /// <param name="description">Description to show</param>
        /// <param name="tooltipText">Tooltip to show</param>
        public virtual void ShowWarning(string text, string description, string tooltipText)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.ShowWarning(text, description, tooltipText);
            }
            else
            {
                throw new Exception("[CMSBaseForm.ShowWarning]: Missing messages placeholder.");
            }
        }


        /// <summary>
        /// Add a new information.
        /// </summary>
        /// <param name="text">Info which will appear</param>
        /// <param name="separator">Separator between actual text and new text</param>
        public void AddInformation(string text, string separator)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.AddInformation(text, separator);
            }
            else
            {
                throw new Exception("[CMSBaseForm.AddInformation]: Missing messages placeholder.");
            }
        }


        /// <summary>
        /// Add a new error.
        /// </summary>
        /// <param name="text">Error which will appear</param>
        /// <param name="separator">Separator between actual text and new text</param>
        public void AddError(string text, string separator)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.AddError(text, separator);
            }
            else
            {
                throw new Exception("[CMSBaseForm.AddError]: Missing messages placeholder.");
            }
        }


        /// <summary>
        /// Prepend a new error to the begin
        /// </summary>
        /// <param name="text">Error which will appear</param>
        /// <param name="separator">Separator between new text and actual text</param>
        public void PrependError(string text, string separator)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.PrependError(text, separator);
            }
            else
            {
                throw new Exception("[CMSBaseForm.PrependError]: Missing messages placeholder.");
            }
        }


        /// <summary>
        /// Add a new warning.
        /// </summary>
        /// <param name="text">Warning which will appear</param>
        /// <param name="separator">Separator between actual text and new text</param>
        public void AddWarning(string text, string separator)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.AddWarning(text, separator);
            }
            else
            {
                throw new Exception("[CMSBaseForm.AddWarning]: Missing messages placeholder.");
            }
        }


        /// <summary>
        /// Add a new confirmation.
        /// </summary>
        /// <param name="text">Confirmation which will appear</param>
        /// <param name="separator">Separator between actual text and new text</param>
        public void AddConfirmation(string text, string separator)
        {
            if (MessagesPlaceHolder != null)
            {
                MessagesPlaceHolder.AddConfirmation(text, separator);
            }
            else
            {
                throw new Exception("[CMSBaseForm.AddConfirmation]: Missing messages placeholder.");
            }
        }

        #endregion
    }
}
