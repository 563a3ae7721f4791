using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// PublicStatus provider: the members that its implementers (CustomPublicStatusInfoProvider and SamplePublicStatusInfoProvider) all have.
    /// </summary>
    public interface IPublicStatusInfoProvider
    {
        /// <summary>
        /// Every member forwards to the built-in PublicStatusInfoProvider. The object parameters
        /// must be PublicStatusInfo instances, or the casts throw InvalidCastException.
        /// </summary>
        object GetPublicStatusInfo(int publicStatusId);

        object GetPublicStatusInfo(string publicStatusName);

        void SetPublicStatusInfo(object publicStatus);

        void DeletePublicStatusInfo(int publicStatusId);

        /// <summary>
        /// The argument is unboxed to CMS.Ecommerce.StatusEnum, so only that enum type is accepted.
        /// </summary>
        DataSet GetStatuses(object status);

        /// <summary>
        /// The result comes straight from PublicStatusInfoProvider.CheckDependencies.
        /// </summary>
        bool CheckDependencies(int publicStatusId);
    }
}
