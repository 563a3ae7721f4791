<%@ Page Language="C#" %>
<script runat="server">
    // Sends the browser to the resolved "url"; with frame=top the top window (out of the frames) goes there.
    protected string Url;

    protected void Page_Load(object sender, EventArgs e)
    {
        Url = ResolveUrl(CMS.SiteProvider.QueryHelper.GetString("url", "~/"));
        if (Request.QueryString["frame"] != "top")
        {
            Response.Redirect(Url);
        }
    }
</script>
<html><head><title>Redirect</title><script type="text/javascript">top.location.href = '<%= HttpUtility.JavaScriptStringEncode(Url) %>';</script></head><body><a href="<%= Server.HtmlEncode(Url) %>"><%= Server.HtmlEncode(Url) %></a></body></html>
