/*
 * Adapts the static OrderStatusInfoProvider to IOrderStatusInfoProvider. Besides loading, saving
 * and deleting statuses, it exposes their ordering: moving a status up or down, reading the last
 * order value, and stepping to the first, next or previous enabled status. Statuses returned as
 * object must be cast back by the caller.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomOrderStatusInfoProvider : IOrderStatusInfoProvider
    {
        public object GetOrderStatusInfo(int orderStatusId)
        {
            return OrderStatusInfoProvider.GetOrderStatusInfo(orderStatusId);
        }

        public object GetOrderStatusInfo(string orderStatusName)
        {
            return OrderStatusInfoProvider.GetOrderStatusInfo(orderStatusName);
        }

        /// <summary>
        /// The object argument must hold a CMS.Ecommerce.StatusEnum; any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public DataSet GetStatuses(object status)
        {
            return OrderStatusInfoProvider.GetStatuses((CMS.Ecommerce.StatusEnum)status);
        }
        
        public void SetOrderStatusInfo(object orderStatus)
        {
            OrderStatusInfoProvider.SetOrderStatusInfo((CMS.Ecommerce.OrderStatusInfo)orderStatus);
        }

        public void DeleteOrderStatusInfo(int orderStatusId)
        {
            OrderStatusInfoProvider.DeleteOrderStatusInfo(orderStatusId);
        }
        
        public void MoveStatusUp(int statusId)
        {
            OrderStatusInfoProvider.MoveStatusUp(statusId);
        }

        public void MoveStatusDown(int statusId)
        {
            OrderStatusInfoProvider.MoveStatusDown(statusId);
        }


        /// <summary>
        /// Returns the int from OrderStatusInfoProvider.GetLastStatusOrder unchanged.
        /// </summary>
        public int GetLastStatusOrder()
        {
            return OrderStatusInfoProvider.GetLastStatusOrder();
        }

        public object GetFirstEnabledStatus()
        {
            return OrderStatusInfoProvider.GetFirstEnabledStatus();
        }

        /// <summary>
        /// Both neighbour lookups take the id of the current status and return whatever
        /// OrderStatusInfoProvider finds, typed as object.
        /// </summary>
        public object GetNextEnabledStatus(int statusId)
        {
            return OrderStatusInfoProvider.GetNextEnabledStatus(statusId);
        }

        public object GetPreviousEnabledStatus(int statusId)
        {
            return OrderStatusInfoProvider.GetPreviousEnabledStatus(statusId);
        }

        public bool CheckDependencies(int orderStatusId)
        {
            return OrderStatusInfoProvider.CheckDependencies(orderStatusId);
        }
    }
}
