<%@ Page Language="C#" %>
<script runat="server">
    // Style sheet of the current site's newsletter template "newslettertemplatename", linked from the issue mails
    // (IssueProvider.UseLinkedCSS); 404 for an unknown template.
    protected void Page_Load(object sender, EventArgs e)
    {
        CMS.Newsletter.EmailTemplate template = CMS.Newsletter.EmailTemplateProvider.GetEmailTemplate(CMS.SiteProvider.QueryHelper.GetString("newslettertemplatename", ""), CMS.CMSHelper.CMSContext.CurrentSiteID);
        if (template == null)
        {
            CMS.GlobalHelper.RequestHelper.Respond404();
        }
        Response.ContentType = "text/css";
        Response.Write(template.TemplateStylesheetText);
        Response.End();
    }
</script>
