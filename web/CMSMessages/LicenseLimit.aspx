<%@ Page Language="C#" %>
<html><head><title>The licence does not allow this feature</title></head><body><h1>The licence does not allow this feature</h1><p><%= Server.HtmlEncode(Request.QueryString.ToString()) %></p></body></html>
