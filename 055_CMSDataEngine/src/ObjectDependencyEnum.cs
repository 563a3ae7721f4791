namespace CMS.DataEngine
{
    /// <summary>
    /// Kind of the dependency of an object on another object.
    /// </summary>
    public enum ObjectDependencyEnum
    {
        /// <summary>
        /// The object cannot exist without the other one.
        /// </summary>
        Required,

        /// <summary>
        /// The object can exist without the other one (the column may be empty).
        /// </summary>
        NotRequired,

        /// <summary>
        /// The object binds the other one to its parent.
        /// </summary>
        Binding
    }
}
