<%@ Application Language="C#" %>
<script runat="server">
    // Application start: finds the modules of the application and initializes them, then lets the
    // document, object, security and system events reach the custom handlers (setting CMSUseCustomHandlers),
    // the virtual path provider serves the virtual objects (setting CMSUseVirtualPathProvider),
    // and the scheduled tasks run at the end of the requests (setting CMSRunSchedulerWithinRequest).
    void Application_Start(object sender, EventArgs e)
    {
        CMS.Core.ModuleEntryManager.Init();
        CMS.CMSHelper.HandlerCompatibility.Init();
        CMS.CMSImportExport.ImportExportEvents.Init();
        if (CMS.SettingsProvider.SettingsKeyProvider.UsingVirtualPathProvider)
        {
            CMS.VirtualPathHelper.VirtualPathHelper.RegisterVirtualPathProvider();
        }
        // Web farm (settings key CMSWebFarmEnabled): this server's record and task clean-up, the notification
        // file watcher, and the other servers notified at the end of a request that made tasks for them
        if (CMS.WebFarmSync.WebSyncHelper.WebFarmInstanceEnabled)
        {
            CMS.WebFarmSync.WebSyncHelper.InitWebFarm();
            CMS.WebFarmSync.WebSyncHelper.RegisterWatchers();
        }
        CMS.CMSHelper.CMSApplicationModule.EndRequest += (s, args) => CMS.WebFarmSync.WebSyncHelper.NotifyServers(false);
        if (CMS.Scheduler.SchedulingHelper.RunSchedulerWithinRequest)
        {
            CMS.CMSHelper.CMSApplicationModule.EndRequest += CMS.Scheduler.SchedulingTimer.EndRequest;
        }
    }

    // An error no page handled: raised as the system exception event.
    void Application_Error(object sender, EventArgs e)
    {
        CMS.DataEngine.SystemEvents.Exception.StartEvent(new CMS.DataEngine.SystemEventArgs { Exception = Server.GetLastError() });
    }
</script>
