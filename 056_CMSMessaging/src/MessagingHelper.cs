using System;

using CMS.GlobalHelper;

namespace CMS.Messaging
{
    /// <summary>
    /// Helper methods for the messaging module.
    /// </summary>
    public static class MessagingHelper
    {
        #region "Methods"

        /// <summary>
        /// If nickname is not empty and empty space is declared then it return "Username (Nickname)".
        /// Else it just return Username.
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="nickName">Nickname</param>
        [Obsolete( "This method is obsolete use UserInfoProvider.GetFullUserName(string, string) instead.")]
        public static string GetUserMessageName(string userName, string nickName)
        {
            // Only forwards to UserInfoProvider.GetFullUserName, so the returned format, including
            // the nickname case in the summary, is decided there and changes with it.
            return CMS.SiteProvider.UserInfoProvider.GetFullUserName(userName, nickName);
        }
        #endregion
    }
}
