using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CMS.CMSHelper;
using CMS.GlobalHelper;

namespace CMS.GalvoLix
{
    /// <summary>
    /// Base class for a wizard step control.
    /// </summary>
    public class KenticoFactoryStep : System.Web.UI.UserControl
    {
        #region "Private properties"

        /// <summary>
        /// Holds a reference to the KFWizard control.
        /// </summary>
        private KenticoFactoryWizard mKFWizard;
        /// <summary>
        /// Step controls are created per request by the wizard, which sets these references right
        /// after loading.
        /// </summary>
        private KFStepInfo mKFStepInfoObj;

        #endregion

        #region "Public properties"

        /// <summary>
        /// Reference to the KFWizard control.
        /// </summary>
        public KenticoFactoryWizard KFWizard
        {
            get
            {
                return this.mKFWizard;
            }
            set
            {
                this.mKFWizard = value;
            }
        }

        /// <summary>
        /// Reference to the KFWizard.KFInfoObj property.
        /// </summary>
        public KFInfo KFInfoObj
        {
            get
            {

                // Returns null while the step is not yet attached to a wizard; setting then is
                // silently ignored.
                if (KFWizard != null)
                {
                    return KFWizard.KFInfoObj;
                }

                return null;
            }
            set
            {
                if (KFWizard != null)
                {
                    KFWizard.KFInfoObj = value;
                }
            }
        }

        /// <summary>
        /// Contains KF Wizard Step information.
        /// </summary>
        public KFStepInfo KFStepInfoObj
        {
            get
            {
                return this.mKFStepInfoObj;
            }
            set
            {
                this.mKFStepInfoObj = value;
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Processes current step formular.
        /// </summary>
        public virtual bool ProcessStep()
        {
            return true;
        }

        /// <summary>
        /// Validates current step form.
        /// </summary>
        public virtual bool ValidateStep()
        {
            return true;
        }

        /// <summary>
        /// Moves the wizard to the previous step.
        /// </summary>
        public virtual void ButtonBackClickAction()
        {
            // Throws NullReferenceException if the step was never attached to a wizard.
            KFWizard.ButtonBackClickAction();
        }

        /// <summary>
        /// Moves the wizard to the next step.
        /// </summary>
        public virtual void ButtonNextClickAction()
        {
            KFWizard.ButtonNextClickAction();
        }

        #endregion

    }
}
