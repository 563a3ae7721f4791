using System;

namespace CMS.Base
{
    /// <summary>
    /// Arguments of the events of the two-parameter handlers (AdvancedHandler, SimpleHandler).
    /// </summary>
    public class CMSEventArgs : EventArgs
    {
    }
}
