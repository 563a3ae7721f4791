using CMS.DataEngine;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Reads and saves the UI elements of the resources (the permission checks read them through
    /// UserSecurityHelper's query).
    /// </summary>
    public class UIElementInfoProvider : AbstractInfoProvider<UIElementInfo, UIElementInfoProvider>
    {
    }
}
