<%@ Page Language="C#" %>
<html><head><title>Access denied</title></head><body><h1>Access denied</h1><p><%= Server.HtmlEncode(Request.QueryString.ToString()) %></p></body></html>
