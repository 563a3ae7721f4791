using System.Data;

namespace CMS.UIControls
{
    /// <summary>
    /// Reloads the data for the given where condition and top N count.
    /// </summary>
    public delegate DataSet OnDataReload(string completeWhere, int currentTopN);
}
