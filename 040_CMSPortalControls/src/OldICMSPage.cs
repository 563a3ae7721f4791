namespace CMS.PortalControls
{
    /// <summary>
    /// Partially implemented page interface kept for backwards compatibility.
    /// </summary>
    public interface OldICMSPage
    {
        /// <summary>
        /// Control managers container is used for storing the managers
        /// </summary>
        System.Web.UI.Control ManagersContainer { get; set; }


        /// <summary>
        /// Logging controls container is used to store the components that need to log events.
        /// </summary>
        System.Web.UI.Control LogsContainer { get; set; }


        /// <summary>
        /// Script manager control.
        /// </summary>
        System.Web.UI.ScriptManager ScriptManagerControl { get; set; }


        /// <summary>
        /// Ensures the ScriptManager in the CMS Portal Page.
        /// </summary>
        System.Web.UI.ScriptManager EnsureScriptManager();
    }
}
