/*
 * Read-only list type for orders. It shares OrderInfo's type data and takes its rows from the
 * order list query.
 */
using CMS.CMSEcommerce;

namespace CMS.Ecommerce
{
    internal class OrderListInfo : Synchronization.SynchronizedInfo<OrderListInfo>
    {
    public static new SettingsProvider.TypeInfo TYPEINFO = new DataEngine.ObjectTypeInfo("ecommerce.orderlist", OrderInfo.TYPEINFO);
    
    public OrderListInfo() : 
            base(TYPEINFO)
    {
    }
    
    protected override System.Data.DataSet GetData(SettingsProvider.QueryDataParameters parameters, string @where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
    {
        // Filter and paging arguments pass straight through, and the provider writes the total row
        // count back into totalRecords.
        return OrderInfoProvider.GetOrderList(parameters, @where, orderBy, topN, columns, binaryData, offset, maxRecords, ref totalRecords);
    }
    }
}
