/*
 * Implements the internal-status provider interface by passing every call to the built-in
 * InternalStatusInfoProvider, and keeps no state of its own. Status objects are cast to
 * InternalStatusInfo, and status filters are unboxed to StatusEnum before the call. Results return
 * unchanged.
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
    /// Sample InternalStatusInfoProvider class
    /// </summary>
    public class SampleInternalStatusInfoProvider : IInternalStatusInfoProvider
    {
        #region "Provider methods"

        public object GetInternalStatusInfo(int internalStatusId)
        {
            return InternalStatusInfoProvider.GetInternalStatusInfo(internalStatusId);
        }

        public object GetInternalStatusInfo(string internalStatusName)
        {
            return InternalStatusInfoProvider.GetInternalStatusInfo(internalStatusName);
        }

        public object GetInternalStatusInfos(string where, string orderBy)
        {
            return InternalStatusInfoProvider.GetInternalStatusInfos(where, orderBy);
        }

        public void SetInternalStatusInfo(object internalStatus)
        {
            // A non-null object of another type throws InvalidCastException. A null reference
            // reaches the built-in method as null.
            InternalStatusInfoProvider.SetInternalStatusInfo((InternalStatusInfo)internalStatus);
        }

        public void DeleteInternalStatusInfo(object internalStatus)
        {
            InternalStatusInfoProvider.DeleteInternalStatusInfo((InternalStatusInfo)internalStatus);
        }

        public void DeleteInternalStatusInfo(int internalStatusId)
        {
            InternalStatusInfoProvider.DeleteInternalStatusInfo(internalStatusId);
        }

        public bool CheckDependencies(int internalStatusId)
        {
            return InternalStatusInfoProvider.CheckDependencies(internalStatusId);
        }

        public DataSet GetStatuses(object status)
        {
            // The argument is unboxed to StatusEnum. Null throws NullReferenceException, and a
            // boxed value of an unrelated type throws InvalidCastException.
            return InternalStatusInfoProvider.GetStatuses((StatusEnum)status);
        }
                
        public DataSet GetStatuses(string where, string orderBy, int topN, string columns)
        {
            return InternalStatusInfoProvider.GetStatuses(where, orderBy, topN, columns);
        }
        #endregion
    }
}
