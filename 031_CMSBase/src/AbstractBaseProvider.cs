namespace CMS.Base
{
    /// <summary>
    /// Base of the providers.
    /// </summary>
    public abstract class AbstractBaseProvider<ProviderType> where ProviderType : AbstractBaseProvider<ProviderType>, new()
    {
    }
}
