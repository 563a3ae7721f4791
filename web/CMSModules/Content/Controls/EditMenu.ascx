<%@ Control Language="C#" Inherits="CMS.Controls.EditMenu" %>
