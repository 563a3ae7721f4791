namespace CMS.SettingsProvider
{
    /// <summary>
    /// Data container that keeps track of its changes.
    /// </summary>
    public interface IAdvancedDataContainer : IDataContainer
    {
    }
}
