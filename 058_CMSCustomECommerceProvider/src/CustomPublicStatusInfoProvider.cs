/*
 * Forwards IPublicStatusInfoProvider calls to the static PublicStatusInfoProvider, casting saved
 * statuses to CMS.Ecommerce.PublicStatusInfo.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomPublicStatusInfoProvider : IPublicStatusInfoProvider
    {
        public object GetPublicStatusInfo(int publicStatusId)
        {
            return PublicStatusInfoProvider.GetPublicStatusInfo(publicStatusId);
        }

        /// <summary>
        /// Lookup is by status name rather than id.
        /// </summary>
        public object GetPublicStatusInfo(string publicStatusName)
        {
            return PublicStatusInfoProvider.GetPublicStatusInfo(publicStatusName);
        }

        public void SetPublicStatusInfo(object publicStatus)
        {
            PublicStatusInfoProvider.SetPublicStatusInfo((CMS.Ecommerce.PublicStatusInfo)publicStatus);
        }

        public void DeletePublicStatusInfo(int publicStatusId)
        {
            PublicStatusInfoProvider.DeletePublicStatusInfo(publicStatusId);
        }

        /// <summary>
        /// Like the matching methods of the internal and order status adapters, this converts the
        /// object argument to CMS.Ecommerce.StatusEnum, so a value of another type throws
        /// InvalidCastException before the query.
        /// </summary>
        public DataSet GetStatuses(object status)
        {
            return PublicStatusInfoProvider.GetStatuses((CMS.Ecommerce.StatusEnum)status);
        }

        public bool CheckDependencies(int publicStatusId)
        {
            return PublicStatusInfoProvider.CheckDependencies(publicStatusId);
        }
    }
}
