namespace CMS.UIControls
{
    /// <summary>
    /// Tabs codes of preview properties dialog.
    /// </summary>
    public static class ViewTabCode
    {
        #region "Constants"

        /// <summary>
        /// View tab.
        /// </summary>
        public const int View = 0;

        /// <summary>
        /// Validate tab.
        /// </summary>
        public const int Validate = 1;

        #endregion


        #region "Methods"

        /// <summary>
        /// Converts API ViewTabEnum to string.
        /// </summary>
        /// <param name="value">API enumeration</param>
        public static string ToString(ViewTabEnum value)
        {
            // Empty for any value other than View or Validate.
            string result = string.Empty;

            switch (value)
            {
                case ViewTabEnum.View:
                    result = "view";
                    break;

                case ViewTabEnum.Validate:
                    result = "validate";
                    break;
            }

            return result;
        }


        /// <summary>
        /// Converts int value from this class to API ViewTabEnum enumeration.
        /// </summary>
        /// <param name="code">Class member</param>
        public static ViewTabEnum ToEnum(int code)
        {
            // Only 0 and 1 are valid codes.
            switch (code)
            {
                case ViewTabCode.View:
                    return ViewTabEnum.View;

                case ViewTabCode.Validate:
                    return ViewTabEnum.Validate;

                // Any other code, for example 2, opens the View tab.
                default:
                    return ViewTabEnum.View;
            }
        }


        /// <summary>
        /// Converts API ViewTabEnum enumeration to int value.
        /// </summary>
        /// <param name="value">API enumeration</param>
        public static int FromEnum(ViewTabEnum value)
        {
            // Inverse of ToEnum. Unmapped enum values give View (0).
            switch (value)
            {
                case ViewTabEnum.View:
                    return ViewTabCode.View;

                case ViewTabEnum.Validate:
                    return ViewTabCode.Validate;

                default:
                    return ViewTabCode.View;
            }
        }

        #endregion
    }
}
