namespace CMS.CMSHelper
{
    /// <summary>
    /// Document validation enum
    /// </summary>
    public enum DocumentValidationEnum
    {
        /// <summary>
        /// Validates CSS
        /// </summary>
        CSS,
        
        /// <summary>
        /// Validates HTML
        /// </summary>
        HTML,
        
        /// <summary>
        /// Checks links
        /// </summary>
        Link,
        
        /// <summary>
        /// Checks accessibility
        /// </summary>
        Accessibility,
    }
}
