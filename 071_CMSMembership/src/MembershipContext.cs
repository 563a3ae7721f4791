using CMS.CMSHelper;
using CMS.SiteProvider;

namespace CMS.Membership
{
    /// <summary>
    /// Users of the current request.
    /// </summary>
    public static class MembershipContext
    {
        /// <summary>
        /// The user the request is authenticated as (the public user when nobody is signed in).
        /// </summary>
        public static CMS.CMSHelper.CurrentUserInfo AuthenticatedUser
        {
            get
            {
                return CMSContext.CurrentUser;
            }
        }
    }
}
