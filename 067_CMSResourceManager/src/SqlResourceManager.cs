namespace CMS.ResourceManager
{
    /// <summary>
    /// Resource strings kept in the database.
    /// </summary>
    public static class SqlResourceManager
    {
        /// <summary>
        /// Drops the cached strings of the culture: the strings are read from the resource files and nothing is cached from the database here.
        /// </summary>
        public static void RemoveFromHash(string cultureCode)
        {
        }
    }
}
