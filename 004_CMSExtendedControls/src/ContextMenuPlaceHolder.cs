using System;
using System.Web.UI.WebControls;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Place of the page's context menus; one a page, found under Page.Items[typeof(ContextMenuPlaceHolder)].
    /// </summary>
    public class ContextMenuPlaceHolder : PlaceHolder
    {
        /// <summary>
        /// Registers the placeholder as the page's one.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.Items[typeof(ContextMenuPlaceHolder)] = this;
        }
    }
}
