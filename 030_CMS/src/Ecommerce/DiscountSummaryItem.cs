using System;
using System.Collections.Generic;

using CMS.Base;
using CMS.SettingsProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Represents a discounted item in a <see cref="MultiBuyDiscountsReport"/>.
    /// </summary>
    [Serializable]
    public partial class DiscountSummaryItem : IDataContainer, ISimpleDataContainer
    {
        /// <summary>
        /// Gets or sets the name of this item.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the value of this item.
        /// </summary>
        public Double Value { get; set; }


        /// <summary>
        /// Gets or sets the value of this item expressed in main currency.
        /// </summary>
        public Double ValueInMainCurrency { get; set; }


        /// <summary>
        /// Gets or sets the value of the specified column.
        /// </summary>
        /// <param name="columnName">Column name</param>
        public object this[string columnName]
        {
            get
            {
                return GetValue(columnName);
            }
            set
            {
                SetValue(columnName, value);
            }
        }


        /// <summary>
        /// Returns the value of the specified column, or null if there is no such column.
        /// </summary>
        /// <param name="columnName">Column name</param>
        public object GetValue(string columnName)
        {
            object value;
            // An unknown column leaves value null, so null is returned rather than an exception.
            TryGetValue(columnName, out value);
            return value;
        }

        /// <summary>
        /// Gets a list of all existing column names.
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                // ValueInMainCurrency is not listed, so column access cannot reach it.
                return new List<string>()
                {
                    "Value",
                    "Name"
                };
            }
        }


        /// <summary>
        /// Gets value for certain column.
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="value">Column value</param>
        public bool TryGetValue(string columnName, out object value)
        {
            // Matching ignores case; a null columnName throws.
            switch (columnName.ToLowerCSafe())
            {
                case "name":
                    value = Name;
                    return true;

                case "value":
                    value = Value;
                    return true;

                default:
                    value = null;
                    break;
            }
            return false;
        }


        /// <summary>
        /// Indicates if container contains column with specified name.
        /// </summary>
        /// <param name="columnName">Column name</param>
        public bool ContainsColumn(string columnName)
        {
            // Unlike TryGetValue this check is case-sensitive, so "name" is false while
            // TryGetValue("name") succeeds.
            return ColumnNames.Contains(columnName);
        }
    }
}
