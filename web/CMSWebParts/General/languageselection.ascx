<%@ Control Language="C#" Inherits="CMS.PortalControls.CMSAbstractLanguageWebPart" %>
<%-- Language selection: a link to the page in each culture of the site (CMSAbstractLanguageWebPart.GetCultures) --%>
<% foreach (string[] culture in GetCultures() ?? new System.Collections.Generic.List<string[]>()) { %><a href="<%= HttpUtility.HtmlAttributeEncode(ResolveUrl(culture[0])) %>"><%= HttpUtility.HtmlEncode(culture[1]) %></a> <% } %>
