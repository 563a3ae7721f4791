/*
 * Delegates IInternalStatusInfoProvider calls to the static InternalStatusInfoProvider, casting
 * status objects to CMS.Ecommerce.InternalStatusInfo on save.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomInternalStatusInfoProvider : IInternalStatusInfoProvider
    {
        public object GetInternalStatusInfo(int internalStatusId)
        {
            return InternalStatusInfoProvider.GetInternalStatusInfo(internalStatusId);
        }

        public object GetInternalStatusInfo(string internalStatusName)
        {
            return InternalStatusInfoProvider.GetInternalStatusInfo(internalStatusName);
        }

        public void SetInternalStatusInfo(object internalStatus)
        {
            InternalStatusInfoProvider.SetInternalStatusInfo((CMS.Ecommerce.InternalStatusInfo)internalStatus);
        }

        public void DeleteInternalStatusInfo(int internalStatusId)
        {
            InternalStatusInfoProvider.DeleteInternalStatusInfo(internalStatusId);
        }

        /// <summary>
        /// Returns the flag from InternalStatusInfoProvider.CheckDependencies for the given id
        /// unchanged.
        /// </summary>
        public bool CheckDependencies(int internalStatusId)
        {
            return InternalStatusInfoProvider.CheckDependencies(internalStatusId);
        }

        /// <summary>
        /// The status argument is typed object but must hold a CMS.Ecommerce.StatusEnum, or the
        /// cast throws before any query runs. The filtered statuses come back as a DataSet.
        /// </summary>
        public DataSet GetStatuses(object status)
        {
            return InternalStatusInfoProvider.GetStatuses((CMS.Ecommerce.StatusEnum)status);
        }
    }
}
