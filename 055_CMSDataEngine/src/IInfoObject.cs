namespace CMS.DataEngine
{
    /// <summary>
    /// Any info object, as held by providers and hashtables that take objects of several types.
    /// </summary>
    public interface IInfoObject
    {
    }
}


namespace CMS.DataEngine
{
    /// <summary>
    /// Info object of the newer generation (data containers with a type information).
    /// </summary>
    public interface IInfo : IInfoObject
    {
    }
}
