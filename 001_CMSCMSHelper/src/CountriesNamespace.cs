using CMS.MacroEngine;

namespace CMS.CMSHelper
{
    /// <summary>
    /// The Countries macro namespace (Countries.Method(...)), named by the context resolver; its methods are
    /// registered on it by the parts that bring them.
    /// </summary>
    public class CountriesNamespace : MacroNamespace<CountriesNamespace>
    {
    }
}
