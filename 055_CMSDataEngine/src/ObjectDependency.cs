using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Dependency of an object type on another object type through a column holding the other object's ID.
    /// </summary>
    [Serializable]
    public class ObjectDependency
    {
        /// <summary>
        /// Column holding the ID of the other object.
        /// </summary>
        public string DependencyColumn
        {
            get;
            private set;
        }


        /// <summary>
        /// Object type of the other object.
        /// </summary>
        public string DependencyObjectType
        {
            get;
            private set;
        }


        /// <summary>
        /// Kind of the dependency.
        /// </summary>
        public ObjectDependencyEnum DependencyType
        {
            get;
            private set;
        }


        /// <summary>
        /// Creates the dependency.
        /// </summary>
        /// <param name="column">Column holding the ID of the other object</param>
        /// <param name="objectType">Object type of the other object</param>
        /// <param name="type">Kind of the dependency</param>
        public ObjectDependency(string column, string objectType, ObjectDependencyEnum type)
        {
            DependencyColumn = column;
            DependencyObjectType = objectType;
            DependencyType = type;
        }
    }
}
