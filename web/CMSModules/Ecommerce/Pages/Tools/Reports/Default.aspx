<%@ Page Language="C#" Inherits="CMS.UIControls.CMSEcommerceReportingPage" %>
<html><head><title>E-commerce reports</title></head><body><h1>E-commerce reports</h1></body></html>
