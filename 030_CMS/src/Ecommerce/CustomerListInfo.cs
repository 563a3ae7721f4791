/*
 * Read-only list type for customers. It shares CustomerInfo's type data and takes its rows from
 * the customer list query.
 */
using CMS.CMSEcommerce;

namespace CMS.Ecommerce
{
    internal class CustomerListInfo : Synchronization.SynchronizedInfo<CustomerListInfo>
    {
    public static new SettingsProvider.TypeInfo TYPEINFO = new DataEngine.ObjectTypeInfo("ecommerce.customerlist", CustomerInfo.TYPEINFO);
    
    public CustomerListInfo() : 
            base(TYPEINFO)
    {
    }
    
    protected override System.Data.DataSet GetData(SettingsProvider.QueryDataParameters parameters, string @where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
    {
        // Every paging and filter argument is passed through unchanged, and the provider writes
        // the total row count back into totalRecords.
        return CustomerInfoProvider.GetCustomersList(parameters, @where, orderBy, topN, columns, binaryData, offset, maxRecords, ref totalRecords);
    }
    }
}
