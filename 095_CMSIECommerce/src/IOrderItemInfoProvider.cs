namespace CMS.IECommerce
{
    /// <summary>
    /// OrderItem provider: the members that its implementers (CustomOrderItemInfoProvider and SampleOrderItemInfoProvider) all have.
    /// </summary>
    public interface IOrderItemInfoProvider
    {
        /// <summary>
        /// Get OrderItem with specific [OrderItemID].
        /// </summary>
        object GetOrderItemInfo(int orderItemId);

        /// <summary>
        /// Sets the specified OrderItem.
        /// if OrderItemID equal 0 then new OrderItem was insert otherwise OrderItem was update.
        /// </summary>
        void SetOrderItemInfo(object orderItem);

        /// <summary>
        /// Delete all order items from order with specific ID.
        /// </summary>
        void DeleteAllOrderItems(int orderId);

        /// <summary>
        /// Delete order item from order.
        /// </summary>
        void DeleteOrderItemInfo(int orderItemId);
    }
}
