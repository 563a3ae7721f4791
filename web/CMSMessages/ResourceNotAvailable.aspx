<%@ Page Language="C#" %>
<html><head><title>The module is not available on this site</title></head><body><h1>The module is not available on this site</h1><p><%= Server.HtmlEncode(Request.QueryString.ToString()) %></p></body></html>
