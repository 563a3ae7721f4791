using CMS.DataEngine;

namespace CMS.ContactManagement
{
    /// <summary>
    /// Reads the account statuses.
    /// </summary>
    public class AccountStatusInfoProvider : AbstractInfoProvider<AccountStatusInfo, AccountStatusInfoProvider>
    {
        /// <summary>
        /// The object with the ID, or null.
        /// </summary>
        public static AccountStatusInfo GetAccountStatusInfo(int id)
        {
            return ProviderObject.GetInfoById(id);
        }
    }
}
