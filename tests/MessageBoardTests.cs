/*
 * Inserts three subscriptions to one board and reads them back through the read-only
 * board.subscriptionlist object. Its non-public GetData is called by reflection to get one page of
 * rows joined with user names. Case is serializable so that its List method can run inside the
 * host through Eval.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;

using CMS.DataEngine;
using CMS.MessageBoard;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Message board subscriptions listed with the names of their users, page by page (010 BoardSubscriptionListInfo, object type board.subscriptionlist).
    /// </summary>
    public class MessageBoardTests
    {
        [Serializable]
        private class Case
        {
            public string List()
            {
                foreach (int user in new[] { 2, 3, 0 })
                {
                    var subscription = new BoardSubscriptionInfo { SubscriptionBoardID = 1, SubscriptionUserID = user, SubscriptionEmail = "s" + user + "@localhost", SubscriptionGUID = Guid.NewGuid() };
                    subscription.Insert();
                }
                object list = ModuleManager.GetReadOnlyObject("board.subscriptionlist");
                Type listType = list.GetType();
                // Rows are filtered to board 1 and ordered by SubscriptionID, and the paging
                // arguments 1 and 1 leave only the second subscription, user 3, shown as editor.
                // Reflection writes the by-reference last slot back into args, so args[8] holds
                // the total of 3.
                var args = new object[] { null, "SubscriptionBoardID = 1", "SubscriptionID", 0, null, false, 1, 1, 0 };
                var ds = (DataSet)listType.GetMethod("GetData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, args);
                var columns = (System.Collections.Generic.List<string>)listType.GetProperty("ColumnNames").GetValue(list, null);
                return string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["SubscriptionEmail"] + "=" + r["UserName"])) + " of " + args[8] + " " + columns.Contains("UserName") + columns.Contains("SubscriptionEmail");
            }
        }


        [Fact]
        public void SubscriptionsAreListedWithUserNamesByPage()
        {
            var host = SiteHost.Start();
            Assert.Equal("s3@localhost=editor of 3 TrueTrue", host.Eval(new Case().List));
        }
    }
}
