<%@ Page Language="C#" %>
<script runat="server">
    // Double opt-in: the link of the opt-in e-mail (IssueHelper) approves the subscription by its hash.
    protected string Result;

    protected void Page_Load(object sender, EventArgs e)
    {
        DateTime datetime = CMS.GlobalHelper.ValidationHelper.GetDateTime(Request.QueryString["datetime"], DateTime.MinValue);
        Result = CMS.GlobalHelper.ResHelper.GetString("newsletter.approval." + CMS.Newsletter.SubscriberProvider.ApproveSubscription(Request.QueryString["subscriptionhash"], false, CMS.CMSHelper.CMSContext.CurrentSiteName, datetime));
    }
</script>
<html><head><title>Subscription approval</title></head><body><h1>Subscription approval</h1><p><%= Server.HtmlEncode(Result) %></p></body></html>
