using System;

namespace CMS
{
    /// <summary>
    /// Registers the info class of an object type, so that its type information can be found by the object type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class RegisterObjectTypeAttribute : Attribute
    {
        /// <summary>
        /// Info class.
        /// </summary>
        public Type Type
        {
            get;
            private set;
        }


        /// <summary>
        /// Object type name.
        /// </summary>
        public string ObjectType
        {
            get;
            private set;
        }


        /// <summary>
        /// Registers the info class of the object type.
        /// </summary>
        /// <param name="type">Info class</param>
        /// <param name="objectType">Object type name</param>
        public RegisterObjectTypeAttribute(Type type, string objectType)
        {
            Type = type;
            ObjectType = objectType;
        }
    }
}
