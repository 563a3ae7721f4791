<%@ Page Language="C#" Inherits="CMS.UIControls.CMSCategoriesPage" %>
<html><head><title>Categories</title></head><body><h1>Categories</h1></body></html>
