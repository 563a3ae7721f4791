using System;

namespace CMS.Base
{
    /// <summary>
    /// Object to store custom debug settings in Web.config.
    /// </summary>
    [Obsolete("Class was not designed to be used in custom code and will be removed.")]
    public class BoolDebugSetting : CMSLazy<bool>
    {
    }
}
