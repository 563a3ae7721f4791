using CMS.Messaging;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 056 MessagingHelper: the name a message shows for its user (through UserInfoProvider.GetFullUserName).
    /// </summary>
    public class MessagingTests
    {
        [Theory]
        [InlineData("jane", "Jenny", "jane (Jenny)")]
        [InlineData("jane", " ", "jane")]
        [InlineData("jane", null, "jane")]
        public void UserMessageNameAddsTheNicknameWhenThereIsOne(string userName, string nickName, string expected)
        {
            Assert.Equal(expected, MessagingHelper.GetUserMessageName(userName, nickName));
        }
    }
}
