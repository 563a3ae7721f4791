<%@ Page Language="C#" %>
<html><head><title>Information</title></head><body><h1>Information</h1><p><%= Server.HtmlEncode(Request.QueryString.ToString()) %></p></body></html>
