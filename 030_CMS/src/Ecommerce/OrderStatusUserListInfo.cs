/*
 * List type for order status change records. It reuses OrderStatusUserInfo's type data, allows
 * data export, declares extra column names such as status display names and user names, and reads
 * rows from a named list query.
 */
namespace CMS.Ecommerce
{
    internal class OrderStatusUserListInfo : Synchronization.SynchronizedInfo<OrderStatusUserListInfo>
    {
    public static new SettingsProvider.TypeInfo TYPEINFO = new DataEngine.ObjectTypeInfo("ecommerce.orderstatususerlist", OrderStatusUserInfo.TYPEINFO) {ModuleName = "CMS.Ecommerce", AllowDataExport = true};
    public OrderStatusUserListInfo() : 
            base(TYPEINFO)
    {
    }
    
    public OrderStatusUserListInfo(System.Data.DataRow dr) : 
            base(TYPEINFO, dr)
    {
    }
    
    public override System.Collections.Generic.List<string> ColumnNames
    {
        get
        {
            // These names are merged with the base columns, adding the status display names and
            // user fields that the list query returns.
            return base.CombineColumnNames(new string[] {"FromStatusDisplayName", "OrderID", "FromStatusID", "ToStatusID", "ChangedByUserID", "Date", "Note", "OrderStatusUserID", "ToStatusDisplayName", "UserID", "UserName", "FullName"});
        }
    }
    
    protected override System.Data.DataSet GetData(SettingsProvider.QueryDataParameters parameters, string @where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
    {
        // Offset and maxRecords page the named query, and the total row count is written back
        // through totalRecords.
        return SettingsProvider.SqlHelperClass.ExecuteQuery("ecommerce.OrderStatusUser.selectlist", parameters, columns, @where, orderBy, topN, offset, maxRecords, ref totalRecords);
    }
    }
}
