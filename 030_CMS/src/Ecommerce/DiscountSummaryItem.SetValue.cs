using System;

using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Setting half of the data container of a discount summary item.
    /// </summary>
    public partial class DiscountSummaryItem
    {
        /// <summary>
        /// Sets the value of the column (Name or Value, case-insensitive); returns false for another column.
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="value">New value</param>
        public bool SetValue(string columnName, object value)
        {
            switch (columnName.ToLowerCSafe())
            {
                case "name":
                    Name = ValidationHelper.GetString(value, null);
                    return true;

                case "value":
                    Value = ValidationHelper.GetDouble(value, 0);
                    return true;
            }
            return false;
        }
    }
}
