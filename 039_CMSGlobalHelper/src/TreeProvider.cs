using CMS.SiteProvider;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Works on the document tree for a user: the document events carry it so that their handlers
    /// know who acts.
    /// </summary>
    public class TreeProvider
    {
        /// <summary>
        /// Provider acting for no particular user.
        /// </summary>
        public TreeProvider()
        {
        }


        /// <summary>
        /// Provider acting for the given user.
        /// </summary>
        public TreeProvider(UserInfo userInfo)
        {
            UserInfo = userInfo;
        }


        /// <summary>
        /// The user the provider acts for (null for none).
        /// </summary>
        public UserInfo UserInfo { get; private set; }
    }
}
