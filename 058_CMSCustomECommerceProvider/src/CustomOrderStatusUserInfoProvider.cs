/*
 * Passes IOrderStatusUserInfoProvider calls to the static OrderStatusUserInfoProvider, casting to
 * CMS.Ecommerce.OrderStatusUserInfo on save.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomOrderStatusUserInfoProvider : IOrderStatusUserInfoProvider
    {
        public object GetOrderStatusUserInfo(int orderStatusUserId)
        {
            return OrderStatusUserInfoProvider.GetOrderStatusUserInfo(orderStatusUserId);
        }

        public void SetOrderStatusUserInfo(object orderStatusUser)
        {
            OrderStatusUserInfoProvider.SetOrderStatusUserInfo((CMS.Ecommerce.OrderStatusUserInfo)orderStatusUser);
        }

        public void DeleteOrderStatusUserInfo(int orderStatusUserId)
        {
            OrderStatusUserInfoProvider.DeleteOrderStatusUserInfo(orderStatusUserId);
        }

        /// <summary>
        /// Keyed by order id rather than by an OrderStatusUserInfo id; the rows come back as a
        /// DataSet from OrderStatusUserInfoProvider.GetOrderStatusList.
        /// </summary>
        public DataSet GetOrderStatusList(int orderId)
        {
            return OrderStatusUserInfoProvider.GetOrderStatusList(orderId);
        }
    }
}
