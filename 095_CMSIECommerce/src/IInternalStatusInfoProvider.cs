using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// InternalStatus provider: the members that its implementers (CustomInternalStatusInfoProvider and SampleInternalStatusInfoProvider) all have.
    /// </summary>
    public interface IInternalStatusInfoProvider
    {
        /// <summary>
        /// Every member forwards to the built-in InternalStatusInfoProvider. Object parameters must
        /// be InternalStatusInfo instances, or the casts throw.
        /// </summary>
        object GetInternalStatusInfo(int internalStatusId);

        object GetInternalStatusInfo(string internalStatusName);

        void SetInternalStatusInfo(object internalStatus);

        void DeleteInternalStatusInfo(int internalStatusId);

        bool CheckDependencies(int internalStatusId);

        /// <summary>
        /// The status filter must be a boxed CMS.Ecommerce.StatusEnum, or the cast throws.
        /// </summary>
        DataSet GetStatuses(object status);
    }
}
