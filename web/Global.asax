<%@ Application Language="C#" %>
<script runat="server">
    // Application start: finds the modules of the application and initializes them.
    void Application_Start(object sender, EventArgs e)
    {
        CMS.Core.ModuleEntryManager.Init();
    }
</script>
