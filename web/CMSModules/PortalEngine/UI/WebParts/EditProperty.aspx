<%@ Page Language="C#" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Xml" %>
<%@ Import Namespace="CMS.CMSHelper" %>
<%@ Import Namespace="CMS.GlobalHelper" %>
<%@ Import Namespace="CMS.PortalEngine" %>
<%@ Import Namespace="CMS.SiteProvider" %>
<script runat="server">
    // Property dialog of the design mode (Layouts.js EditTextProperty): shows the property "propertyname" of the web part
    // "webpartid" of the page template "templateid"; for a user allowed to design (permission Design of CMS.Design),
    // saving stores the new value into the template's web parts (PageTemplateWebParts).
    private PageTemplateInfo mTemplate;
    private readonly XmlDocument mWebParts = new XmlDocument();
    private XmlElement mWebPart;


    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        btnSave.Text = ResHelper.GetString("general.save");
        mTemplate = PageTemplateInfoProvider.GetPageTemplateInfo(QueryHelper.GetInteger("templateid", 0));
        if ((mTemplate != null) && (mTemplate.WebParts != ""))
        {
            mWebParts.LoadXml(mTemplate.WebParts);
            string id = QueryHelper.GetString("webpartid", "");
            mWebPart = mWebParts.GetElementsByTagName("webpart").OfType<XmlElement>().FirstOrDefault(w => string.Equals(w.GetAttribute("controlid"), id, StringComparison.OrdinalIgnoreCase));
        }
        if (mWebPart == null)
        {
            lblError.Text = ResHelper.GetString("EditProperty.WebPartNotFound");
            pnlEdit.Visible = false;
        }
        else if (!IsPostBack)
        {
            XmlElement property = GetProperty();
            txtValue.Text = (property != null) ? property.InnerText : "";
        }
    }


    private XmlElement GetProperty()
    {
        string name = QueryHelper.GetString("propertyname", "");
        return mWebPart.SelectNodes("property").OfType<XmlElement>().FirstOrDefault(p => string.Equals(p.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase));
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!CMSContext.CurrentUser.IsAuthorizedPerResource("CMS.Design", "Design"))
        {
            lblError.Text = ResHelper.GetString("cmsmessages.accessdenied");
            return;
        }
        XmlElement property = GetProperty();
        if (property == null)
        {
            property = (XmlElement)mWebPart.AppendChild(mWebParts.CreateElement("property"));
            property.SetAttribute("name", QueryHelper.GetString("propertyname", ""));
        }
        property.InnerText = txtValue.Text;
        mTemplate.WebParts = mWebParts.OuterXml;
        PageTemplateInfoProvider.SetPageTemplateInfo(mTemplate);
        ltlScript.Text = "<script type=\"text/javascript\">if (window.opener) { window.opener.location.reload(); } window.close();</" + "script>";
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Web part property</title></head>
<body>
    <form id="form" runat="server">
        <asp:Label ID="lblError" runat="server" EnableViewState="false" CssClass="ErrorLabel" />
        <asp:Panel ID="pnlEdit" runat="server">
            <asp:TextBox ID="txtValue" runat="server" TextMode="MultiLine" Rows="6" Columns="50" />
            <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
        </asp:Panel>
        <asp:Literal ID="ltlScript" runat="server" EnableViewState="false" />
    </form>
</body>
</html>
