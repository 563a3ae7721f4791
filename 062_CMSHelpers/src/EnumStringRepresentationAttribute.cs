using System;

namespace CMS.Helpers
{
    /// <summary>
    /// String that stands for the enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumStringRepresentationAttribute : Attribute
    {
        /// <summary>
        /// String representation of the member.
        /// </summary>
        public string StringRepresentation
        {
            get;
            private set;
        }


        /// <summary>
        /// Sets the string representation of the member.
        /// </summary>
        public EnumStringRepresentationAttribute(string stringRepresentation)
        {
            StringRepresentation = stringRepresentation;
        }
    }


    /// <summary>
    /// Marks the enum member used when a string matches no member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDefaultValueAttribute : Attribute
    {
    }
}
