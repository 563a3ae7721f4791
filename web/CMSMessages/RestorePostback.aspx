<%@ Page Language="C#" %>
<script runat="server">
    // Posts the form saved at an expired login back to the page it was sent to.
    protected override void OnLoad(EventArgs e)
    {
        var state = CMS.OutputFilter.FormStateHelper.GetSavedState();
        if (state != null)
        {
            CMS.OutputFilter.FormStateHelper.RenderSavedForm(state);
        }
        base.OnLoad(e);
    }
</script>
