/*
 * Maps product tabs between three forms: the integer constants 0 to 12 declared here,
 * ProductTabEnum members and lower-case string keys. ToEnum and FromEnum translate between codes
 * and enum members, and ToString turns an enum member into its key. Chaining ToEnum then ToString
 * turns a code into a key: 5 gives TaxClasses, then "taxclasses". The methods share no state, and
 * each falls back to a default for input it does not list.
 */
namespace CMS.UIControls
{
    /// <summary>
    /// Tabs for controlling activation/deactivation according to default product types.
    /// </summary>
    public static class ProductTabCode
    {
        #region "Constants"

        /// <summary>
        /// General.
        /// </summary>
        public const int General = 0;

        /// <summary>
        /// Attachments.
        /// </summary>
        public const int Attachments = 1;

        /// <summary>
        /// Metadata.
        /// </summary>
        public const int Metadata = 2;

        /// <summary>
        /// Categories.
        /// </summary>
        public const int Categories = 3;

        /// <summary>
        /// Related Products.
        /// </summary>
        public const int RelatedProducts = 4;

        /// <summary>
        /// Tax Classes.
        /// </summary>
        public const int TaxClasses = 5;

        /// <summary>
        /// Volume Discounts.
        /// </summary>
        public const int VolumeDiscounts = 6;

        /// <summary>
        /// Options.
        /// </summary>
        public const int Options = 7;

        /// <summary>
        /// Workflow.
        /// </summary>
        public const int Workflow = 8;

        /// <summary>
        /// Versions.
        /// </summary>
        public const int Versions = 9;

        /// <summary>
        /// Documents.
        /// </summary>
        public const int Documents = 10;

        /// <summary>
        /// Preview.
        /// </summary>
        public const int Preview = 11;

        /// <summary>
        /// Live Site.
        /// </summary>
        public const int LiveSite = 12;

        #endregion


        #region "Methods"

        /// <summary>
        /// Converts API ProductTabEnum to string.
        /// </summary>
        /// <param name="value">API enumeration</param>
        public static string ToString(ProductTabEnum value)
        {
            // Starts as the empty string, so any enum value missing from the switch below, such as
            // one cast from an unlisted integer, comes back as an empty key rather than null.
            string result = string.Empty;

            // Each case yields the member's name in lower case; after General and Attachments the
            // cases run alphabetically rather than by numeric code, and their order has no effect
            // on the result.
            switch (value)
            {
                case ProductTabEnum.General:
                    result = "general";
                    break;

                case ProductTabEnum.Attachments:
                    result = "attachments";
                    break;

                case ProductTabEnum.Categories:
                    result = "categories";
                    break;

                case ProductTabEnum.Documents:
                    result = "documents";
                    break;

                // Two-word tabs are joined with no separator, as with "relatedproducts" and
                // "volumediscounts".
                case ProductTabEnum.LiveSite:
                    result = "livesite";
                    break;

                case ProductTabEnum.Metadata:
                    result = "metadata";
                    break;

                case ProductTabEnum.Options:
                    result = "options";
                    break;

                case ProductTabEnum.Preview:
                    result = "preview";
                    break;

                case ProductTabEnum.RelatedProducts:
                    result = "relatedproducts";
                    break;

                case ProductTabEnum.TaxClasses:
                    result = "taxclasses";
                    break;

                case ProductTabEnum.Versions:
                    result = "versions";
                    break;

                case ProductTabEnum.VolumeDiscounts:
                    result = "volumediscounts";
                    break;

                case ProductTabEnum.Workflow:
                    result = "workflow";
                    break;
            }

            return result;
        }


        /// <summary>
        /// Converts int value from this class to API ProductTabEnum enumeration.
        /// </summary>
        /// <param name="code">Class member</param>
        public static ProductTabEnum ToEnum(int code)
        {
            // Case labels are this class's constants, so each code 0 to 12 maps to the enum member
            // of the same name; the mapping relies on matching names, not on the enum's own
            // numeric values.
            switch (code)
            {
                case ProductTabCode.General:
                    return ProductTabEnum.General;

                case ProductTabCode.Attachments:
                    return ProductTabEnum.Attachments;

                case ProductTabCode.Categories:
                    return ProductTabEnum.Categories;

                case ProductTabCode.Documents:
                    return ProductTabEnum.Documents;

                case ProductTabCode.LiveSite:
                    return ProductTabEnum.LiveSite;

                case ProductTabCode.Metadata:
                    return ProductTabEnum.Metadata;

                case ProductTabCode.Options:
                    return ProductTabEnum.Options;

                case ProductTabCode.Preview:
                    return ProductTabEnum.Preview;

                case ProductTabCode.RelatedProducts:
                    return ProductTabEnum.RelatedProducts;

                case ProductTabCode.TaxClasses:
                    return ProductTabEnum.TaxClasses;

                case ProductTabCode.Versions:
                    return ProductTabEnum.Versions;

                case ProductTabCode.VolumeDiscounts:
                    return ProductTabEnum.VolumeDiscounts;

                case ProductTabCode.Workflow:
                    return ProductTabEnum.Workflow;

                // Any code outside 0 to 12, including negative numbers, becomes General:
                // ToEnum(13) returns General, and FromEnum on that result gives 0, so an invalid
                // code does not survive a round trip.
                default:
                    return ProductTabEnum.General;
            }
        }


        /// <summary>
        /// Converts API ProductTabEnum enumeration to int value.
        /// </summary>
        /// <param name="value">API enumeration</param>
        public static int FromEnum(ProductTabEnum value)
        {
            // Mirror of ToEnum: each listed enum member returns the constant of the same name, so
            // FromEnum(ToEnum(c)) equals c for every c from 0 to 12.
            switch (value)
            {
                case ProductTabEnum.General:
                    return ProductTabCode.General;

                case ProductTabEnum.Attachments:
                    return ProductTabCode.Attachments;

                case ProductTabEnum.Categories:
                    return ProductTabCode.Categories;

                case ProductTabEnum.Documents:
                    return ProductTabCode.Documents;

                case ProductTabEnum.LiveSite:
                    return ProductTabCode.LiveSite;

                case ProductTabEnum.Metadata:
                    return ProductTabCode.Metadata;

                case ProductTabEnum.Options:
                    return ProductTabCode.Options;

                case ProductTabEnum.Preview:
                    return ProductTabCode.Preview;

                case ProductTabEnum.RelatedProducts:
                    return ProductTabCode.RelatedProducts;

                case ProductTabEnum.TaxClasses:
                    return ProductTabCode.TaxClasses;

                case ProductTabEnum.Versions:
                    return ProductTabCode.Versions;

                case ProductTabEnum.VolumeDiscounts:
                    return ProductTabCode.VolumeDiscounts;

                case ProductTabEnum.Workflow:
                    return ProductTabCode.Workflow;

                // An enum value with no listed case, such as one cast from an unlisted integer,
                // maps to General's code 0, the same fallback ToEnum uses.
                default:
                    return ProductTabCode.General;
            }
        }

        #endregion
    }
}
