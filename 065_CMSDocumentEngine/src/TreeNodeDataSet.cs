using System.Data;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Documents selected by the tree provider: one table per document class, named by the class.
    /// </summary>
    public class TreeNodeDataSet : DataSet
    {
    }
}
