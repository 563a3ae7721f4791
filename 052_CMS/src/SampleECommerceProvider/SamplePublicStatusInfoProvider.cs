/*
 * Implements the public-status provider interface by passing each call to the built-in
 * PublicStatusInfoProvider, and holds no state. Object arguments are cast to PublicStatusInfo or
 * unboxed to StatusEnum first, and results return unchanged.
 */
using System.Data;

using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.SiteProvider;


namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Sample PublicStatusInfoProvider class
    /// </summary>
    public class SamplePublicStatusInfoProvider : IPublicStatusInfoProvider
    {
        #region "Provider methods"

        public object GetPublicStatusInfo(int publicStatusId)
        {
            return PublicStatusInfoProvider.GetPublicStatusInfo(publicStatusId);
        }

        public object GetPublicStatusInfo(string publicStatusName)
        {
            return PublicStatusInfoProvider.GetPublicStatusInfo(publicStatusName);
        }

        public object GetPublicStatusInfos(string where, string orderBy)
        {
            return PublicStatusInfoProvider.GetPublicStatusInfos(where, orderBy);
        }

        public DataSet GetPublicStatusInfos(string where, string orderBy, int topN, string columns)
        {
            return PublicStatusInfoProvider.GetPublicStatusInfos(where, orderBy, topN, columns);
        }

        public void SetPublicStatusInfo(object publicStatus)
        {
            // A non-null object of another type throws InvalidCastException. A null reference
            // passes through to the built-in method.
            PublicStatusInfoProvider.SetPublicStatusInfo((PublicStatusInfo)publicStatus);
        }

        public void DeletePublicStatusInfo(object publicStatus)
        {
            PublicStatusInfoProvider.DeletePublicStatusInfo((PublicStatusInfo)publicStatus);
        }

        public void DeletePublicStatusInfo(int publicStatusId)
        {
            PublicStatusInfoProvider.DeletePublicStatusInfo(publicStatusId);
        }

        public DataSet GetStatuses(object status)
        {
            // Unboxing a null status throws NullReferenceException. A boxed value of an unrelated
            // type throws InvalidCastException.
            return PublicStatusInfoProvider.GetStatuses((StatusEnum)status);
        }

        public bool CheckDependencies(int publicStatusId)
        {
            return PublicStatusInfoProvider.CheckDependencies(publicStatusId);
        }
        #endregion
    }
}
