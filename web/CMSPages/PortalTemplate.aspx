<%@ Page Language="C#" CodeFile="PortalTemplate.aspx.cs" Inherits="CMSPages_PortalTemplate" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form" runat="server">
        <asp:PlaceHolder ID="plcManagers" runat="server" />
        <asp:PlaceHolder ID="plcLayout" runat="server" />
        <asp:PlaceHolder ID="plcLogs" runat="server" />
        <asp:PlaceHolder ID="plcFooter" runat="server" />
    </form>
</body>
</html>
