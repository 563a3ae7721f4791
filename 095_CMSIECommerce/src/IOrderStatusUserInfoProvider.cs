using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// OrderStatusUser provider: the members that its implementers (CustomOrderStatusUserInfoProvider and SampleOrderStatusUserInfoProvider) all have.
    /// </summary>
    public interface IOrderStatusUserInfoProvider
    {
        object GetOrderStatusUserInfo(int orderStatusUserId);

        /// <summary>
        /// An OrderStatusUserID above zero updates the existing row; otherwise a new row is
        /// inserted and its identity is copied back into the object.
        /// </summary>
        void SetOrderStatusUserInfo(object orderStatusUser);

        void DeleteOrderStatusUserInfo(int orderStatusUserId);

        /// <summary>
        /// Takes an order id, not a status-user id, and forwards it to GetOrderStatusList.
        /// </summary>
        DataSet GetOrderStatusList(int orderId);
    }
}
