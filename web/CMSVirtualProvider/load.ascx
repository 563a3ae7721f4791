<%@ Control Language="C#" %>
<script runat="server">
    // Loaded by VirtualPathHelper.Init: creating the control registers the virtual path provider (once).
    private readonly bool mRegistered = Register();

    private static bool Register()
    {
        CMS.VirtualPathHelper.VirtualPathHelper.RegisterVirtualPathProvider();
        return true;
    }
</script>
