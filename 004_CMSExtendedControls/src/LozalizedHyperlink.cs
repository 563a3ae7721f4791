/*
 * A hyperlink control that passes each value assigned to Text through ResHelper.LocalizeString
 * before storing it in the base HyperLink.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;

namespace CMS.ExtendedControls
{
    [ToolboxData("<{0}:LozalizedHyperlink runat=server></{0}:LozalizedHyperlink>")]
    [Serializable]
    public class LozalizedHyperlink : HyperLink
    {
        /// <summary>
        /// Hides the base property rather than overriding it, so setting Text through a
        /// HyperLink-typed reference skips localization.
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = ResHelper.LocalizeString(value);
            }
        }
    }
}
