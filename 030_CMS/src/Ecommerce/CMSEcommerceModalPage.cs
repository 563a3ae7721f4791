using System;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for modal dialogs of the e-commerce section.
    /// </summary>
    public abstract class CMSEcommerceModalPage : CMSEcommercePage
    {
        /// <summary>
        /// Registers the modal page scripts and the Escape key script.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            RegisterModalPageScripts();
            RegisterEscScript();
        }
    }
}
