namespace CMS.Base
{
    /// <summary>
    /// Base of the objects that form a hierarchy of objects of their own type.
    /// </summary>
    public abstract class AbstractHierarchicalObject<TParent> where TParent : AbstractHierarchicalObject<TParent>
    {
    }
}
