using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using CMS.Core;
using CMS.MacroEngine;

namespace CMS.DataEngine
{
    /// <summary>
    /// The evaluator of the parsed expressions.
    /// </summary>
    public partial class MacroResolver
    {
        /// <summary>
        /// Evaluates the expression. Unknown names give null; an unknown method throws NotSupportedException. An info object reached through
        /// a property, an item or a method is null unless CheckMacroSecurity allows it for the signing user.
        /// </summary>
        internal object EvaluateExpression(MacroExpression expr, EvaluationContext context)
        {
            switch (expr.Type)
            {
                case ExpressionType.Value:
                    return expr.Value;

                case ExpressionType.Property:
                    if (expr.Target == null)
                    {
                        // Namespaces are checked before data sources, so a data source that shares
                        // a namespace's name is never reached by a bare name.
                        if (IsNamespace(expr.Name))
                        {
                            return GetNamespaceInstance(expr.Name);
                        }
                        var source = CheckDataSources(expr.Name, context);
                        // A name that no data source matches gives null rather than an error.
                        return source.Match ? source.Result : null;
                    }
                    else
                    {
                        object obj = EvaluateExpression(expr.Target, context);
                        object result = null;
                        // A null target skips GetObjectValue, and a failed lookup also gives null
                        // rather than an exception.
                        return (obj != null) && GetObjectValue(obj, expr.Name, ref result) ? Secure(result) : null;
                    }

                case ExpressionType.Index:
                    {
                        object obj = EvaluateExpression(expr.Target, context);
                        object key = EvaluateExpression(expr.Children[0], context);
                        // A null object or key yields null, so a chain with a missing part stays
                        // null instead of throwing.
                        if ((obj == null) || (key == null))
                        {
                            return null;
                        }
                        var list = obj as IList;
                        // Only an int key indexes a list by position, and out-of-range positions
                        // give null. On a 3-item list, [2] gives the third item and [3] gives
                        // null. Any other key type falls through to a named lookup.
                        if ((list != null) && (key is int))
                        {
                            int index = (int)key;
                            return ((index >= 0) && (index < list.Count)) ? Secure(list[index]) : null;
                        }
                        object result = null;
                        // Non-list keys are turned into text with the invariant culture, so the
                        // key 1.5 becomes '1.5' in any culture.
                        return GetObjectValue(obj, Convert.ToString(key, CultureInfo.InvariantCulture), ref result) ? Secure(result) : null;
                    }

                case ExpressionType.Method:
                    return EvaluateMethod(expr, context);

                default:
                    return EvaluateOperator(expr, context);
            }
        }


        private object Secure(object value)
        {
            // Only BaseInfo values are checked, and every other value passes through unchanged.
            var info = value as BaseInfo;
            if ((info != null) && !CheckMacroSecurity(info, ParamUser))
            {
                CoreServices.EventLog.LogEvent("W", "MacroResolver", "MACROSECURITY", "Access to the object '" + info.Generalized.ObjectDisplayName + "' denied for the macro.");
                return null;
            }
            return value;
        }


        private object EvaluateMethod(MacroExpression expr, EvaluationContext context)
        {
            MacroMethod method;
            var args = new List<object>();
            // Without a target, the name is looked up among general methods. With a target, it is
            // looked up for the target object.
            if (expr.Target == null)
            {
                method = MacroMethodContainer.GetGeneralMethod(expr.Name);
            }
            else
            {
                object obj = EvaluateExpression(expr.Target, context);
                if (obj == null)
                {
                    // A null target makes the whole call null before any method lookup, so an
                    // unknown method on a null object does not throw.
                    return null;
                }
                method = MacroMethodContainer.GetMethodForObject(obj, expr.Name);
                // The target becomes the first argument unless it is a MacroNamespace instance. So
                // a.f(x) calls f with (a, x), while N.f(x) on a namespace N calls it with (x).
                if (!IsNamespaceObject(obj))
                {
                    args.Add(obj);
                }
            }

            if (method == null)
            {
                throw new NotSupportedException("[MacroResolver]: Unknown macro method '" + expr.Name + "'.");
            }

            foreach (var arg in expr.Children)
            {
                // Methods with PassExpressions set receive the unevaluated child nodes and choose
                // what to evaluate. Other methods get the values, evaluated left to right.
                args.Add(method.PassExpressions ? arg : EvaluateExpression(arg, context));
            }
            // The method result is filtered by Secure just like property and item results.
            return Secure(method.Invoke(context, args.ToArray()));
        }


        private static bool IsNamespaceObject(object obj)
        {
            // The walk goes up the base-type chain because a namespace class may derive from a
            // closed MacroNamespace<T>. Comparing generic type definitions matches it for any T.
            for (var t = obj.GetType(); t != null; t = t.BaseType)
            {
                if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(MacroNamespace<>)))
                {
                    return true;
                }
            }
            return false;
        }


        private object EvaluateOperator(MacroExpression expr, EvaluationContext context)
        {
            string op = expr.Name;
            object left = EvaluateExpression(expr.Children[0], context);
            // One child marks a unary node from the parser. '!' negates ToBool, and any other
            // unary operator is '-', which returns a negated double, so -5 gives -5.0.
            if (expr.Children.Count == 1)
            {
                return (op == "!") ? (object)!ToBool(left) : -ToDouble(left, context);
            }

            // Short-circuit
            if (op == "&&")
            {
                // The right side is evaluated only when needed, so 'false && f()' never calls f.
                return ToBool(left) && ToBool(EvaluateExpression(expr.Children[1], context));
            }
            if (op == "||")
            {
                return ToBool(left) || ToBool(EvaluateExpression(expr.Children[1], context));
            }

            object right = EvaluateExpression(expr.Children[1], context);
            // Both sides must be numeric values for numeric handling, so the string '5' counts as
            // text.
            bool numbers = IsNumber(left) && IsNumber(right);
            switch (op)
            {
                case "==":
                case "!=":
                    // 5 == 5.0 is true numerically, and 'Abc' == 'abc' is true because text is
                    // compared ignoring case.
                    bool equal = numbers ? ToDouble(left, context) == ToDouble(right, context) : string.Equals(ToText(null, left), ToText(null, right), StringComparison.OrdinalIgnoreCase);
                    return (op == "==") ? equal : !equal;

                case "+":
                    if (!numbers)
                    {
                        // '+' with any non-number concatenates the ToText forms of both sides.
                        return ToText(null, left) + ToText(null, right);
                    }
                    // Two numbers leave the switch here and are added below.
                    break;
            }

            if (!numbers)
            {
                // Ordering still works on text, compared ordinally and ignoring case. '-', '*',
                // '/' and '%' on text throw.
                if ((op == "<") || (op == ">") || (op == "<=") || (op == ">="))
                {
                    int cmp = string.Compare(ToText(null, left), ToText(null, right), StringComparison.OrdinalIgnoreCase);
                    return (op == "<") ? cmp < 0 : (op == ">") ? cmp > 0 : (op == "<=") ? cmp <= 0 : cmp >= 0;
                }
                throw new NotSupportedException("[MacroResolver]: Operator '" + op + "' needs numbers.");
            }

            double a = ToDouble(left, context), b = ToDouble(right, context);
            // When both operands are integer types, the arithmetic stays in long, so 2 * 3 gives
            // 6L and 7 % 2 gives 1L.
            bool integers = IsInteger(left) && IsInteger(right);
            switch (op)
            {
                case "<": return a < b;
                case ">": return a > b;
                case "<=": return a <= b;
                case ">=": return a >= b;
                case "+": return integers ? (object)((long)a + (long)b) : a + b;
                case "-": return integers ? (object)((long)a - (long)b) : a - b;
                case "*": return integers ? (object)((long)a * (long)b) : a * b;
                // Division always uses doubles, so 7 / 2 gives 3.5 even for two integers.
                case "/": return a / b;
                case "%": return integers ? (object)((long)a % (long)b) : a % b;
            }
            throw new NotSupportedException("[MacroResolver]: Unknown operator '" + op + "'.");
        }


        private static bool IsInteger(object value)
        {
            // Only these four types count as integers, so int plus decimal takes the double path.
            return (value is int) || (value is long) || (value is short) || (value is byte);
        }


        private static bool IsNumber(object value)
        {
            return IsInteger(value) || (value is double) || (value is float) || (value is decimal);
        }


        private static double ToDouble(object value, EvaluationContext context)
        {
            // Null converts as 0, which matters for unary minus because no type check runs first
            // there: -x on a null x gives zero.
            return Convert.ToDouble(value ?? 0, CultureInfo.InvariantCulture);
        }


        private static bool ToBool(object value)
        {
            // The checks run in order: a bool as is, null as false, numbers by non-zero, then text
            // 'true' or 'false' in any case. Any other text is true if it is non-empty, so 'False'
            // gives false, 'no' gives true and '' gives false.
            if (value is bool)
            {
                return (bool)value;
            }
            if (value == null)
            {
                return false;
            }
            if (IsNumber(value))
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            }
            bool result;
            return bool.TryParse(value.ToString(), out result) ? result : value.ToString().Length > 0;
        }
    }
}
