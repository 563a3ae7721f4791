using System;
using System.Collections.Generic;

namespace CMS.MacroEngine
{
    /// <summary>
    /// A method callable from macros, registered by MacroMethods.RegisterMethodInternal or by a MacroMethodContainer.
    /// </summary>
    public class MacroMethod
    {
        private readonly Func<EvaluationContext, object[], object> mInvoker;


        public MacroMethod(string name, Func<EvaluationContext, object[], object> invoker)
        {
            Name = name;
            mInvoker = invoker;
        }


        public string Name { get; private set; }

        public Type ReturnType { get; set; }

        public string Comment { get; set; }

        public int MinimumParameters { get; set; }

        /// <summary>
        /// Parameters: name, type and comment of each.
        /// </summary>
        public List<Tuple<string, Type, string>> Parameters { get; set; }

        /// <summary>
        /// Types whose objects can call the method as obj.Name(args), the object being the first argument; null for a general method only.
        /// </summary>
        public List<Type> AllowedTypes { get; set; }

        /// <summary>
        /// If true, the arguments are passed unevaluated, as MacroExpression objects.
        /// </summary>
        public bool PassExpressions { get; set; }


        /// <summary>
        /// Calls the method.
        /// </summary>
        /// <exception cref="NotSupportedException">With fewer arguments than the method needs</exception>
        public object Invoke(EvaluationContext context, object[] parameters)
        {
            parameters = parameters ?? new object[0];
            if (parameters.Length < MinimumParameters)
            {
                throw new NotSupportedException("[MacroMethod.Invoke]: Method '" + Name + "' needs at least " + MinimumParameters + " parameters, " + parameters.Length + " given.");
            }
            return mInvoker(context, parameters);
        }
    }
}
