namespace CMS.SiteProvider
{
    /// <summary>
    /// Gender of a user.
    /// </summary>
    public enum UserGenderEnum
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
