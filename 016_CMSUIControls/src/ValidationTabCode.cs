namespace CMS.UIControls
{
    /// <summary>
    /// Tabs codes of validation properties dialog.
    /// </summary>
    public static class ValidationTabCode
    {
        #region "Constants"

        /// <summary>
        /// HTML validation tab.
        /// </summary>
        public const int HTML = 0;

        /// <summary>
        /// CSS validation tab.
        /// </summary>
        public const int CSS = 1;

        /// <summary>
        /// Link checker tab.
        /// </summary>
        public const int Links = 2;

        /// <summary>
        /// Accessibility tab.
        /// </summary>
        public const int Accessibility = 3;

        #endregion


        #region "Methods"

        /// <summary>
        /// Converts API ValidationTabEnum to string.
        /// </summary>
        /// <param name="value">API enumeration</param>
        public static string ToString(ValidationTabEnum value)
        {
            // Left empty for a value without a case, so an unmapped tab yields an empty string.
            string result = string.Empty;

            switch (value)
            {
                case ValidationTabEnum.HTML:
                    result = "html";
                    break;

                case ValidationTabEnum.CSS:
                    result = "css";
                    break;

                case ValidationTabEnum.Links:
                    result = "links";
                    break;

                case ValidationTabEnum.Accessibility:
                    result = "accessibility";
                    break;
            }

            return result;
        }


        /// <summary>
        /// Converts int value from this class to API ValidationTabEnum enumeration.
        /// </summary>
        /// <param name="code">Class member</param>
        public static ValidationTabEnum ToEnum(int code)
        {
            // Valid codes are 0 to 3. Each is mapped by member name, not by numeric value.
            switch (code)
            {
                case ValidationTabCode.HTML:
                    return ValidationTabEnum.HTML;

                case ValidationTabCode.CSS:
                    return ValidationTabEnum.CSS;

                case ValidationTabCode.Links:
                    return ValidationTabEnum.Links;

                case ValidationTabCode.Accessibility:
                    return ValidationTabEnum.Accessibility;

                // Any other code, for example 4 or -1, opens the HTML tab.
                default:
                    return ValidationTabEnum.HTML;
            }
        }


        /// <summary>
        /// Converts API ValidationTabEnum enumeration to int value.
        /// </summary>
        /// <param name="value">API enumeration</param>
        public static int FromEnum(ValidationTabEnum value)
        {
            // Inverse of ToEnum. A new validation tab needs a constant and a case in all three
            // methods.
            switch (value)
            {
                case ValidationTabEnum.HTML:
                    return ValidationTabCode.HTML;

                case ValidationTabEnum.CSS:
                    return ValidationTabCode.CSS;

                case ValidationTabEnum.Links:
                    return ValidationTabCode.Links;

                case ValidationTabEnum.Accessibility:
                    return ValidationTabCode.Accessibility;

                // Unmapped enum values give HTML (0).
                default:
                    return ValidationTabCode.HTML;
            }
        }

        #endregion
    }
}
