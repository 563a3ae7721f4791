<%@ Page Language="C#" %>
<script runat="server">
    // Unsubscription: by the hash of the subscription, or by the link of the issue e-mails (IssueHelper: subscriber and
    // newsletter GUIDs, the issue whose unsubscriptions are counted).
    protected string Result;

    protected void Page_Load(object sender, EventArgs e)
    {
        CMS.Newsletter.SubscriberProvider.ApprovalResult result = CMS.Newsletter.SubscriberProvider.ApprovalResult.NotFound;
        if (Request.QueryString["subscriptionhash"] != null)
        {
            DateTime datetime = CMS.GlobalHelper.ValidationHelper.GetDateTime(Request.QueryString["datetime"], DateTime.MinValue);
            result = CMS.Newsletter.SubscriberProvider.Unsubscribe(Request.QueryString["subscriptionhash"], true, CMS.CMSHelper.CMSContext.CurrentSiteName, datetime);
        }
        else
        {
            Guid subscriberGuid = CMS.GlobalHelper.ValidationHelper.GetGuid(Request.QueryString["subscriberguid"], Guid.Empty);
            Guid newsletterGuid = CMS.GlobalHelper.ValidationHelper.GetGuid(Request.QueryString["newsletterguid"], Guid.Empty);
            int siteId = CMS.CMSHelper.CMSContext.CurrentSiteID;
            if (CMS.Newsletter.SubscriberProvider.IsSubscribed(subscriberGuid, newsletterGuid, siteId))
            {
                CMS.Newsletter.SubscriberProvider.Unsubscribe(subscriberGuid, newsletterGuid, siteId);
                CMS.Newsletter.IssueProvider.Unsubscribe(CMS.GlobalHelper.ValidationHelper.GetInteger(Request.QueryString["issueid"], 0));
                result = CMS.Newsletter.SubscriberProvider.ApprovalResult.Success;
            }
        }
        Result = CMS.GlobalHelper.ResHelper.GetString("newsletter.unsubscription." + result);
    }
</script>
<html><head><title>Unsubscription</title></head><body><h1>Unsubscription</h1><p><%= Server.HtmlEncode(Result) %></p></body></html>
