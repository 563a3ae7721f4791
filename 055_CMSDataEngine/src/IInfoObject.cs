namespace CMS.DataEngine
{
    /// <summary>
    /// Any info object, as held by providers and hashtables that take objects of several types.
    /// </summary>
    public interface IInfoObject
    {
    }
}
