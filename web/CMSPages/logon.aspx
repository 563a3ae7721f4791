<%@ Page Language="C#" %>
<script runat="server">
    // Sign-in page of forms authentication (web.config's loginUrl): a posted user name and password
    // that match CMS_User sign the user in and return to ReturnUrl; others get the message.
    protected string mMessage = null;


    protected override void OnLoad(EventArgs e)
    {
        if (Request.HttpMethod == "POST")
        {
            CMS.SiteProvider.UserInfo user = CMS.SiteProvider.UserInfoProvider.AuthenticateUser(Request.Form["UserName"], Request.Form["Password"]);
            if (user == null)
            {
                mMessage = CMS.GlobalHelper.ResHelper.GetString("logon.failed");
            }
            else
            {
                CMS.CMSHelper.CMSContext.AuthenticateUser(user.UserName, false, true);
                CMS.GlobalHelper.URLHelper.Redirect(FormsAuthentication.GetRedirectUrl(user.UserName, false));
            }
        }
        base.OnLoad(e);
    }
</script>
<html><head><title>Sign in</title></head><body>
<form method="post">
<p><%= Server.HtmlEncode(mMessage ?? "") %></p>
<p>User name: <input type="text" name="UserName" value="<%= Server.HtmlEncode(Request.Form["UserName"] ?? "") %>" /></p>
<p>Password: <input type="password" name="Password" /></p>
<p><input type="submit" value="Sign in" /></p>
</form>
</body></html>
