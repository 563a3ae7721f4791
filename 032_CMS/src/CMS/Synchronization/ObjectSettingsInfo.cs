namespace CMS.Synchronization
{
    /// <summary>
    /// Settings record of a synchronized object (ISynchronizedInfo.ObjectSettings); no caller reads a member of it yet.
    /// </summary>
    public class ObjectSettingsInfo
    {
    }
}
