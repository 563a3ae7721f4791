/*
 * Base control that runs a multi-step wizard. Steps lists the step descriptors, and
 * CurrentStepIndex is kept in ViewState so the position survives postbacks. CurrentStep loads the
 * matching user control from its ControlPath on demand. The shared KFInfo lives in session, so all
 * steps and requests of one session work on the same object. Assigned Next and Back buttons route
 * clicks to the click actions, which change the index, clear the cached step and call the
 * LoadCurrentStep hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CMS.CMSHelper;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.UIControls;

namespace CMS.GalvoLix
{
    /// <summary>
    /// Base class for the step wizard control.
    /// </summary>
    public class KenticoFactoryWizard : System.Web.UI.UserControl
    {
        #region "Private variables"

        private KFInfo mKFInfoObj;
        private KenticoFactoryStep mCurrentStep;
        private List<KFStepInfo> mSteps = new List<KFStepInfo>();
        /// <summary>
        /// Null until IsCurrentStepPostBack is first read, after which that value is cached for the
        /// rest of the request.
        /// </summary>
        private Nullable<bool> mIsCurrentStepPostBack = null;
        /// <summary>
        /// False means CurrentStep loads its control on the next read; navigation sets it back to
        /// false.
        /// </summary>
        private bool mIsStepLoaded = false;
        /// <summary>
        /// Session key under which KFInfoObj is stored; every instance uses the same key, so there
        /// is one wizard state per session.
        /// </summary>
        private string KF_SESSSION_KEY = "KenticoFactory";
        private Button mBackButton;
        private Button mNextButton;

        #endregion

        #region "Public properties"

        /// <summary>
        /// This button is used for navigation to the next control in current wizard.
        /// </summary>
        public Button NextButton
        {
            get
            {
                return this.mNextButton;
            }
            set
            {
                mNextButton = value;
                if (mNextButton != null)
                {
                    // A handler is attached on each assignment of a non-null button.
                    mNextButton.Click += new EventHandler(mNextButton_Click);
                }

            }
        }

        /// <summary>
        /// This button is used for navigation to the back control in current wizard.
        /// </summary>
        public Button BackButton
        {
            get
            {
                return this.mBackButton;
            }
            set
            {
                mBackButton = value;
                if (mBackButton != null)
                {
                    mBackButton.Click += new EventHandler(mBackButton_Click);
                }
            }
        }

        /// <summary>
        /// List of step controls.
        /// </summary>
        public List<KFStepInfo> Steps
        {
            get
            {
                return mSteps;
            }
            set
            { 
                mSteps = value; 
            }
        }

        /// <summary>
        /// Contains all KF Wizard information
        /// </summary>
        public KFInfo KFInfoObj
        {
            get
            {
                if (mKFInfoObj == null)
                {
                    // Read from session first, and created and stored only when absent, so later
                    // requests find the same object.
                    mKFInfoObj = SessionHelper.GetValue(KF_SESSSION_KEY) as KFInfo;
                    if (mKFInfoObj == null)
                    {
                        mKFInfoObj = new KFInfo();
                        SessionHelper.SetValue(KF_SESSSION_KEY, mKFInfoObj);
                    }
                }
                return mKFInfoObj;
            }
            set
            {
                mKFInfoObj = value;
                // The new value is also written to session, null included, so assigning null makes
                // the next read create a fresh KFInfo.
                SessionHelper.SetValue(KF_SESSSION_KEY, value);
            }
        }

        /// <summary>
        /// Returns true if the current step is not the first one or the request is a postback.
        /// </summary>
        public bool IsCurrentStepPostBack
        {
            get
            {
                if (!this.mIsCurrentStepPostBack.HasValue)
                {
                    // True for any step after the first, and on the first step only for postbacks;
                    // for example, index 2 on a first GET gives true.
                    this.mIsCurrentStepPostBack = CurrentStepIndex != 0 || RequestHelper.IsPostBack();
                }
                return this.mIsCurrentStepPostBack.Value;
            }
        }

        public KenticoFactoryStep CurrentStep
        {
            get
            {
                if (!this.mIsStepLoaded)
                {
                    try
                    {
                        // Throws if the index is outside Steps or the path fails to load, and the
                        // catch turns that into a null result.
                        this.mCurrentStep = this.Page.LoadControl(Steps[CurrentStepIndex].ControlPath) as KenticoFactoryStep;
                        // A loaded control that is not a KenticoFactoryStep gives null, leaves
                        // mIsStepLoaded false and is loaded again on the next read.
                        if (this.mCurrentStep != null)
                        {
                            // The ID includes the index so each step's control gets a distinct ID,
                            // for example KFStep1 for the second step.
                            this.mCurrentStep.ID = "KFStep" + CurrentStepIndex;
                            this.mCurrentStep.KFWizard = this;
                            this.mCurrentStep.KFStepInfoObj = Steps[CurrentStepIndex];
                            this.mIsStepLoaded = true;
                        }
                    }
                    catch
                    {
                        this.mIsStepLoaded = false;
                        return null;
                    }
                }
                return this.mCurrentStep;
            }
            set
            {
                this.mCurrentStep = value;
            }
        }

        /// <summary>
        /// Returns current step index.
        /// </summary>
        public int CurrentStepIndex
        {
            get
            {
                // Missing or unparsable view state gives 0, so a fresh wizard starts at the first
                // step.
                return ValidationHelper.GetInteger(this.ViewState["CurrentStepIndex"], 0);
            }
            set
            {
                this.ViewState["CurrentStepIndex"] = value;
            }
        }

        /// <summary>
        /// Returns index of the next control.
        /// </summary>
        private int NextStepIndex
        {
            get
            {
                // Clamped to the last index: with three steps, index 2 stays 2.
                if (this.CurrentStepIndex < this.Steps.Count - 1)
                {
                    return this.CurrentStepIndex + 1;
                }

                return this.Steps.Count - 1;
            }
        }

        /// <summary>
        /// Returns index of the previous control.
        /// </summary>
        private int PreviousStepIndex
        {
            get
            {
                // Clamped at 0 so the index never goes negative.
                if (this.CurrentStepIndex > 0)
                {
                    return this.CurrentStepIndex - 1;
                }

                return 0;
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Hook called after each index change; the base body is empty.
        /// </summary>
        public virtual void LoadCurrentStep()
        {
           
        }

        /// <summary>
        /// Validates and processes current step and moves to the next step after clicking on NextButton.
        /// </summary>
        public virtual void ButtonNextClickAction()
        {
            // Validation runs first, and ProcessStep runs only when it passes. If either returns
            // false, the index stays and the same step is shown again.
            if (this.CurrentStep.ValidateStep() && this.CurrentStep.ProcessStep())
            {
                // Advances only when not on the last step, for example from index 1 to 2 with
                // three steps. On the last step a successful Next leaves the index as is.
                if ((CurrentStepIndex < (this.Steps.Count - 1)) && (NextStepIndex < this.Steps.Count))
                {
                    this.CurrentStepIndex = this.NextStepIndex;
                    // Resetting both flags makes the new step load fresh and report itself as a
                    // first load.
                    this.mIsCurrentStepPostBack = false;
                    this.mIsStepLoaded = false;
                    this.LoadCurrentStep();
                }
            }
        }

        /// <summary>
        /// Moves to the previous step after clicking on BackButton.
        /// </summary>
        public virtual void ButtonBackClickAction()
        {
            // On the first step Back does nothing; otherwise it moves one step back without
            // validating or processing the current step.
            if ((this.CurrentStepIndex > 0) && (PreviousStepIndex >= 0))
            {
                this.CurrentStepIndex = this.PreviousStepIndex;
                this.mIsCurrentStepPostBack = false;
                this.mIsStepLoaded = false;
                this.LoadCurrentStep();
            }
        }

        #endregion

        #region "Events"
        private void mBackButton_Click(object sender, EventArgs e)
        {
            ButtonBackClickAction();
        }
        private void mNextButton_Click(object sender, EventArgs e)
        {
            ButtonNextClickAction();
        }
        #endregion

    }
}
