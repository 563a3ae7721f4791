/*
 * Forwards IOrderItemInfoProvider calls to the static OrderItemInfoProvider, casting to
 * CMS.Ecommerce.OrderItemInfo on save.
 */
using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomOrderItemInfoProvider : IOrderItemInfoProvider
    {
        public object GetOrderItemInfo(int orderItemId)
        {
            return OrderItemInfoProvider.GetOrderItemInfo(orderItemId);
        }

        public void SetOrderItemInfo(object orderItem)
        {
            OrderItemInfoProvider.SetOrderItemInfo((CMS.Ecommerce.OrderItemInfo)orderItem);
        }

        /// <summary>
        /// Takes an order id, not an item id, and hands it to
        /// OrderItemInfoProvider.DeleteAllOrderItems; DeleteOrderItemInfo below removes a single
        /// item.
        /// </summary>
        public void DeleteAllOrderItems(int orderId)
        {
            OrderItemInfoProvider.DeleteAllOrderItems(orderId);
        }
        
        public void DeleteOrderItemInfo(int orderItemId)
        {
            OrderItemInfoProvider.DeleteOrderItemInfo(orderItemId);
        }
    }
}
