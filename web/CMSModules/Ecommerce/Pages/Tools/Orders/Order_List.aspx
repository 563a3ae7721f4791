<%@ Page Language="C#" Inherits="CMS.Ecommerce.CMSOrdersPage" %>
<html><head><title>Orders</title></head><body><h1>Orders</h1></body></html>
