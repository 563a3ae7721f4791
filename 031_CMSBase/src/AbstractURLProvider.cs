namespace CMS.Base
{
    /// <summary>
    /// Class for url objects to be stored in url object providers.
    /// </summary>
    public class AbstractURLProvider<ProviderType> : AbstractBaseProvider<ProviderType>
        where ProviderType : AbstractURLProvider<ProviderType>, new()
    {

    }
}
