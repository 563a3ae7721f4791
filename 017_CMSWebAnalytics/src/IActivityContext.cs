using System.Web;

using CMS.SiteProvider;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Represents activity tracking context.
    /// </summary>
    public interface IActivityContext
    {
        /// <summary>
        /// Gets or sets contact ID.
        /// </summary>
        int ContactID
        {
            get;
            // The setter is part of the contract, so every implementation must accept writes to
            // the contact ID, while site, campaign and path stay read-only for callers.
            set;
        }


        /// <summary>
        /// Gets current site id.
        /// </summary>
        int SiteID
        {
            get;
        }


        /// <summary>
        /// Gets current campaign.
        /// </summary>
        string Campaign
        {
            get;
        }


        /// <summary>
        /// Gets or sets current user info.
        /// </summary>
        UserInfo CurrentUser
        {
            get;
            // The user is writable too, so implementations must keep a user assigned by callers.
            set;
        }


        /// <summary>
        /// Gets if current context is live.
        /// </summary>
        bool IsLiveSite
        {
            get;
        }


        /// <summary>
        /// Gets if document activity logging is enabled.
        /// </summary>
        bool DocumentLogActivity
        {
            get;
        }


        /// <summary>
        /// HTTP context representing current context.
        /// </summary>
        HttpContext CurrentHttpContext
        {
            // Typed as System.Web.HttpContext, which ties implementations to the ASP.NET request
            // pipeline.
            get;
        }


        /// <summary>
        /// Relative path of current context.
        /// </summary>
        string CurrentRelativePath
        {
            get;
        }
    }
}
