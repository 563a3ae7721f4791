namespace CMS.Ecommerce
{
    /// <summary>
    /// Address with a country and a state.
    /// </summary>
    public interface IAddress
    {
        /// <summary>
        /// Country of the address.
        /// </summary>
        int AddressCountryID { get; }

        /// <summary>
        /// State of the address, 0 for none.
        /// </summary>
        int AddressStateID { get; }
    }
}
