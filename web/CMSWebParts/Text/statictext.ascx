<%@ Control Language="C#" Inherits="CMS.PortalControls.CMSAbstractWebPart" %>
<%@ Register Assembly="CMS" Namespace="CMS.PortalControls" TagPrefix="cms" %>
<script runat="server">
    // Static text: the web part's property Text, edited in place in design mode (EditableWebPartProperty).
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        text.Text = CMS.GlobalHelper.ValidationHelper.GetString(GetValue("Text"), "");
    }
</script>
<cms:EditableWebPartProperty ID="text" runat="server" PropertyName="Text" />
