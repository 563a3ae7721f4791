using System;
using System.Collections.Generic;

using CMS.GlobalHelper;
using CMS.MacroEngine;

namespace CMS.DataEngine
{
    /// <summary>
    /// Macro method taking the evaluated arguments.
    /// </summary>
    public delegate object MethodCall(params object[] parameters);


    /// <summary>
    /// Macro method taking the resolver and the arguments.
    /// </summary>
    public delegate object MethodCallResolver(MacroResolver resolver, params object[] parameters);


    /// <summary>
    /// Registry of the macro methods registered by name, and the engine start that registers all macro methods.
    /// </summary>
    public class MacroMethods
    {
        private static readonly object mLock = new object();
        private static readonly Dictionary<string, MacroMethod> mMethods = new Dictionary<string, MacroMethod>(StringComparer.OrdinalIgnoreCase);
        private static bool mRegistered;


        /// <summary>
        /// Registers the macro methods of the engine and of the parts, once.
        /// </summary>
        public static void EnsureRegistered()
        {
            if (mRegistered)
            {
                return;
            }
            lock (mLock)
            {
                if (mRegistered)
                {
                    return;
                }
                mRegistered = true;
                MacroRegistrations.Register();
            }
        }


        /// <summary>
        /// Registers the method under its name (a later registration replaces an earlier one).
        /// </summary>
        /// <param name="name">Method name</param>
        /// <param name="method">MethodCall or MethodCallResolver</param>
        /// <param name="returnType">Return type</param>
        /// <param name="comment">Description</param>
        /// <param name="snippet">Snippet for the editor</param>
        /// <param name="minimumParameters">Number of required parameters</param>
        /// <param name="parameters">Rows {name, Type, comment}</param>
        /// <param name="specialParameters">Special parameters</param>
        /// <param name="allowedTypes">Types whose objects can call the method as obj.Name(...); null for a general method</param>
        /// <param name="passExpressions">If true, the arguments are passed unevaluated (MacroExpression)</param>
        protected static void RegisterMethodInternal(string name, Delegate method, Type returnType, string comment, string snippet, int minimumParameters, object[,] parameters, string[] specialParameters, List<Type> allowedTypes, bool passExpressions)
        {
            Func<EvaluationContext, object[], object> invoker;
            if (method is MethodCallResolver)
            {
                var call = (MethodCallResolver)method;
                invoker = (ctx, args) => call(ctx.Resolver, args);
            }
            else if (method is MethodCall)
            {
                var call = (MethodCall)method;
                invoker = (ctx, args) => call(args);
            }
            else
            {
                throw new ArgumentException("[MacroMethods.RegisterMethodInternal]: Method '" + name + "' is neither a MethodCall nor a MethodCallResolver.");
            }

            var list = new List<Tuple<string, Type, string>>();
            for (int i = 0; (parameters != null) && (i < parameters.GetLength(0)); i++)
            {
                list.Add(Tuple.Create((string)parameters[i, 0], (Type)parameters[i, 1], (string)parameters[i, 2]));
            }

            lock (mLock)
            {
                mMethods[name] = new MacroMethod(name, invoker)
                {
                    ReturnType = returnType,
                    Comment = comment,
                    MinimumParameters = minimumParameters,
                    Parameters = list,
                    AllowedTypes = allowedTypes,
                    PassExpressions = passExpressions
                };
            }
        }


        /// <summary>
        /// The method registered under the name, or null.
        /// </summary>
        public static MacroMethod GetMethod(string name)
        {
            EnsureRegistered();
            lock (mLock)
            {
                MacroMethod method;
                return ((name != null) && mMethods.TryGetValue(name, out method)) ? method : null;
            }
        }


        public static string GetStringParam(object value)
        {
            return ValidationHelper.GetString(value, "");
        }


        public static int GetIntParam(object value)
        {
            return ValidationHelper.GetInteger(value, 0);
        }


        public static bool GetBoolParam(object value)
        {
            return ValidationHelper.GetBoolean(value, false);
        }
    }
}
