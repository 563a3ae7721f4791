/*
 * Declares the operations an order status provider supplies: lookup by ID or name, listing, insert
 * or update, and delete by ID. It also declares moving a status up or down in an ordering and
 * getting the first enabled status or the next or previous one relative to a given status.
 */
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// OrderStatus provider: the members of CustomOrderStatusInfoProvider.
    /// </summary>
    public interface IOrderStatusInfoProvider
    {
        object GetOrderStatusInfo(int orderStatusId);

        object GetOrderStatusInfo(string orderStatusName);

        DataSet GetStatuses(object status);

        void SetOrderStatusInfo(object orderStatus);

        void DeleteOrderStatusInfo(int orderStatusId);

        /// <summary>
        /// MoveStatusUp and MoveStatusDown take the status ID, not its position in the ordering.
        /// </summary>
        void MoveStatusUp(int statusId);

        void MoveStatusDown(int statusId);

        int GetLastStatusOrder();

        object GetFirstEnabledStatus();

        object GetNextEnabledStatus(int statusId);

        object GetPreviousEnabledStatus(int statusId);

        bool CheckDependencies(int orderStatusId);
    }
}
