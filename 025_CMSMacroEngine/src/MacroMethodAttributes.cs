using System;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Marks a static method "object M(EvaluationContext, params object[])" of a MacroMethodContainer as a macro method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MacroMethodAttribute : Attribute
    {
        public Type ReturnType { get; private set; }

        public string Comment { get; private set; }

        public int MinimumParameters { get; private set; }


        public MacroMethodAttribute(Type returnType, string comment, int minimumParameters)
        {
            ReturnType = returnType;
            Comment = comment;
            MinimumParameters = minimumParameters;
        }
    }


    /// <summary>
    /// Describes a parameter of a macro method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class MacroMethodParamAttribute : Attribute
    {
        public int Index { get; private set; }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public string Comment { get; private set; }


        public MacroMethodParamAttribute(int index, string name, Type type, string comment)
        {
            Index = index;
            Name = name;
            Type = type;
            Comment = comment;
        }
    }
}
