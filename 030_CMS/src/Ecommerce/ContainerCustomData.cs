using System;

using CMS.TreeEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Custom data of an object, kept as XML in one of its columns (products, carts, items, discounts, taxes).
    /// </summary>
    [Serializable]
    public class ContainerCustomData : CustomData
    {
        /// <summary>
        /// Empty custom data.
        /// </summary>
        public ContainerCustomData()
        {
        }


        /// <summary>
        /// Custom data loaded from the column of the object.
        /// </summary>
        /// <param name="container">Object</param>
        /// <param name="columnName">Column holding the data</param>
        public ContainerCustomData(CMS.DataEngine.BaseInfo container, string columnName)
        {
            LoadData(container.GetStringValue(columnName, ""));
        }
    }
}
