/*
 * Base for dialog pages that hooks its own handlers into PreInit and Load from the constructor, so
 * each derived dialog runs these steps without overriding page events.
 */
using System;
using System.Web;


namespace CMS.UIControls
{
    /// <summary>
    /// CMS dialog page.
    /// </summary>
    public abstract class CMSDialogPage : CMSPage
    {
        #region "Constructor"

        /// <summary>
        /// Constructor.
        /// </summary>
        public CMSDialogPage()
        {
            Load += new EventHandler(BasePage_Load);
            PreInit += CMSDialogPage_PreInit;
        }


        /// <summary>
        /// Runs the administration interface check before the culture is set.
        /// </summary>
        void CMSDialogPage_PreInit(object sender, EventArgs e)
        {
            CheckAdministrationInterface();
            SetCulture();
        }


        protected void BasePage_Load(object sender, EventArgs e)
        {
            SetRTL();
            SetBrowserClass();
            AddNoCacheTag();
            CheckEditor();
        }

        #endregion
    }
}
