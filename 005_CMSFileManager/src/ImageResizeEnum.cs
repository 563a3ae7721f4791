namespace CMS.FileManager
{
    /// <summary>
    /// How an image is resized: auto (also to the device's size), force (to the given size), noresize.
    /// </summary>
    public enum ImageResizeEnum
    {
        auto,
        force,
        noresize
    }
}
