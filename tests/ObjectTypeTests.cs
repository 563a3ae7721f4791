/*
 * Checks how ForumsObjectType.GetTypes and NotificationsObjectType.GetTypes expand a semicolon
 * list of object types. A module's own uppercase placeholder yields its full type list once,
 * whatever empty parts, repeats or other placeholders surround it. Null, a lowercase placeholder,
 * a placeholder with a leading space, or plain type names give an empty list.
 */
using CMS.Forums;
using CMS.Notifications;

using Xunit;

namespace CMS.Tests
{
    public class ObjectTypeTests
    {
        /// <summary>
        /// Every forum object type, in the order the expansion returns them.
        /// </summary>
        private const string AllForums = "forums.forumgroup;forums.forum;forums.forumpost;forums.forumsubscription;forums.forumattachment;forums.forumuserfavorites";

        [Theory]
        [InlineData("##FORUMS##", AllForums)]
        [InlineData(";##FORUMS##;;##FORUMS##;", AllForums)]
        [InlineData("forums.forum; ##FORUMS##;##forums##", "")]
        [InlineData(null, "")]
        public void ForumsTypes(string objectTypes, string expected)
        {
            Assert.Equal(expected, string.Join(";", ForumsObjectType.GetTypes(objectTypes)));
        }

        [Theory]
        [InlineData("##NOTIFICATION##", "notification.gateway;notification.template")]
        [InlineData("##FORUMS##;;##NOTIFICATION##;##NOTIFICATION##;", "notification.gateway;notification.template")]
        [InlineData("notification.gateway;##notification##", "")]
        [InlineData(null, "")]
        public void NotificationTypes(string objectTypes, string expected)
        {
            Assert.Equal(expected, string.Join(";", NotificationsObjectType.GetTypes(objectTypes)));
        }
    }
}
