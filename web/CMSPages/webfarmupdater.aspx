<%@ Page Language="C#" %>
<script runat="server">
    // Web farm updater page: another server of the farm calls it after it made tasks for this one,
    // which runs them now.
    protected void Page_Load(object sender, EventArgs e)
    {
        CMS.WebFarmSync.WebSyncHelper.ProcessMyTasks();
    }
</script>
