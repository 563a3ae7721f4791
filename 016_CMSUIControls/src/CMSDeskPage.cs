using System;

using CMS.CMSHelper;
using CMS.DocumentEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page of CMS Desk.
    /// </summary>
    public abstract class CMSDeskPage : CMSPage
    {
        /// <summary>
        /// If true (default), the user needs the Read permission of the document given by the query parameter "nodeid".
        /// </summary>
        public bool CheckDocPermissions { get; set; } = true;


        /// <summary>
        /// Sets the UI culture.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            SetCulture();
            base.OnPreInit(e);
        }


        /// <summary>
        /// Checks the security attributes and the document permissions.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            int nodeId = QueryHelper.GetInteger("nodeid", 0);
            if (CheckDocPermissions && (nodeId > 0) && (CMSContext.CurrentUser.IsAuthorizedPerTreeNode(nodeId, NodePermissionsEnum.Read) != AuthorizationResultEnum.Allowed))
            {
                RedirectToAccessDenied(GetString("cmsdesk.notauthorizedtoreaddocument"));
            }
        }


        /// <summary>
        /// Right to left and no caching.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            SetRTL();
            AddNoCacheTag();
            base.OnLoad(e);
        }
    }
}
