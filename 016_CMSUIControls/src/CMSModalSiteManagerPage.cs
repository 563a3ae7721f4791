using System;
using System.Web.UI;



namespace CMS.UIControls
{
    /// <summary>
    /// Page used to create modal dialogs.
    /// </summary>
    public abstract class CMSModalSiteManagerPage : SiteManagerPage 
    {
        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public CMSModalSiteManagerPage()
        {
            // Every modal page gets the Escape key script on load without each page registering
            // it.
            this.Load += new EventHandler(CMSModalSiteManagerPage_Load);
        }

        #endregion


        #region "Events"

        /// <summary>
        /// Handles the CMSModalSiteManagerPage's Load event.
        /// </summary>
        protected void CMSModalSiteManagerPage_Load(object sender, EventArgs e)
        {
            RegisterEscScript();
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// OnPreRender event.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // Modal scripts are registered after the base pre-render so they follow what the base
            // page registers.
            base.OnPreRender(e);
            RegisterModalPageScripts();
        }

        #endregion
    }
}
