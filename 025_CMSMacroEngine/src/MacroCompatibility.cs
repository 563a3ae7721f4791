/*
 * Rewrites text stored in object columns from the old macro syntaxes into the newer data-macro
 * syntax. The public entry points enumerate objects of the given types and pass each string column
 * that contains "{" to MacroProcessor.ProcessMacros, with TransformToDataMacrosHandler as the
 * callback for every matched macro. The handler strips and later restores the security signature,
 * decodes and re-encodes XML columns, and uses TransformParameters to turn the old pipe parameters
 * into method calls, operators and conditions around the base expression. Parameter values may
 * hold nested macros, which HandleParameterValue converts by calling back into
 * TransformToDataMacros. The only shared state is the lazily built, cached list of supported
 * parameter names.
 */
namespace CMS.MacroEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CMS.Base;
    using CMS.Core;
    using CMS.DataEngine;
    using CMS.GlobalHelper;
    using CMS.Helpers;
    using CMS.IO;
    using CMS.MacroEngine.Internal;
    using CMS.SettingsProvider;

    /// <summary>
    /// Provides backward compatibility.
    /// </summary>
    [Obsolete("Class will be removed.")]
    public static class MacroCompatibility
    {
        #region "Variables"

        /// <summary>
        /// Supported macro parameters.
        /// </summary>
        private static List<string> mSupportedParameters;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets supported macro parameters.
        /// </summary>
        private static List<string> SupportedParameters
        {
            // Built on first access and reused afterwards: the list holds the lowercased names of
            // every public EvaluationParameters property marked with MacroParameterNameAttribute.
            // Parameters in this list are kept as |(name)value text rather than rewritten.
            get
            {
                // Properties without the attribute give null from FirstOrDefault, and the Where
                // step drops them before their names are read.
                return mSupportedParameters ?? (mSupportedParameters = typeof(EvaluationParameters)
                                                                           .GetProperties()
                                                                           .Select(prop => (MacroParameterNameAttribute)prop.GetCustomAttributes(typeof(MacroParameterNameAttribute), false).FirstOrDefault())
                                                                           .Where(atr => atr != null)
                                                                           .Select(atr => atr.ParameterName.ToLowerCSafe())
                                                                           .ToList());
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Transforms all macros with the old syntax to the data macros syntax for objects of the given types.
        /// </summary>
        public static void TransformToDataMacros(IEnumerable<string> objectTypes)
        {
            // Each object type is handled inside its own try block, so a failure is logged and the
            // loop moves on to the next type; objects of the failing type that come after the
            // exception are not processed.
            foreach (string objectType in objectTypes)
            {
                try
                {
                    // Loads all objects of the type, and each one is transformed and saved only if
                    // one of its columns actually changes.
                    var objects = new InfoObjectCollection(objectType);

                    // Transform each object
                    foreach (BaseInfo info in objects)
                    {
                        TransformToDataMacros(info, true);
                    }
                }
                catch (Exception ex)
                {
                    CoreServices.EventLog.LogException("MacroCompatibility", "TRANSFORMTODATAMACROS", ex);
                }
            }
        }


        /// <summary>
        /// Transforms the given object 
        /// </summary>
        /// <param name="info">Info object to transform</param>
        /// <param name="saveObject">If true, the object is automatically updated using SetObject() method. Object should have parent set in this case.</param>
        public static void TransformToDataMacros(BaseInfo info, bool saveObject)
        {
            // A null object is ignored, so callers can pass lookup results without checking them
            // first.
            if (info == null)
            {
                return;
            }
            // The localized type name and display name serve only as a label for the log entries,
            // for example "Page template 'Home'".
            string objectType = CoreServices.Localization.GetString(TypeHelper.GetObjectTypeResourceKey(info.TypeInfo.ObjectType), null, true);
            // The display name is HTML-encoded because the label goes into a log message that is
            // built with <br/> markup.
            string displayName = HTMLHelper.HTMLEncode(ResHelper.LocalizeString(info.Generalized.ObjectDisplayName, null, false, true));

            // Records whether any column changed, so that unchanged objects are never saved.
            bool update = false;

            foreach (string column in info.ColumnNames)
            {
                object value = info.GetValue(column);
                // Only string values can contain macros; all other column values are skipped.
                if (value != null && value is string)
                {
                    string valueString = (string)value;

                    // Every macro form starts with "{", so values without it are skipped before
                    // the more costly processing.
                    if (valueString.Contains("{"))
                    {
                        // Item1 false marks a top-level macro, not a nested one. Item2 tells the
                        // handler whether the column holds XML, so that it decodes the expression
                        // before parsing and re-encodes the result.
                        var parameters = new Tuple<bool, bool>(false, MacroProcessor.IsXMLColumn(column));
                        string newValue = TransformToDataMacros(valueString, parameters, objectType + " '" + displayName + "'");

                        // Only a changed value is written back, which keeps the update flag
                        // accurate.
                        if (valueString != newValue)
                        {
                            info.SetValue(column, newValue);
                            update = true;
                        }
                    }
                }
            }

            if (saveObject && update)
            {
                // Event logging is turned off for the save itself; each macro change has already
                // been logged by the handler.
                using (new CMSActionContext { LogEvents = false })
                {
                    info.Generalized.SetObject();
                }
            }
        }


        /// <summary>
        /// Transforms macros ({%Number%} syntax) to new macros ({%ToDouble(Number)%} syntax).
        /// </summary>
        /// <param name="text">Text containing macros to transform.</param>
        /// <param name="parameters">Evaluation parameters</param>
        /// <param name="objectName">Object name for tracing purposes</param>
        internal static string TransformToDataMacros(string text, Tuple<bool, bool> parameters = null, string objectName = "")
        {
            // With no parameters given, the text is treated as a top-level macro in a plain,
            // non-XML value.
            parameters = parameters ?? new Tuple<bool, bool>(false, false);
            // ProcessMacros replaces each macro it finds with the string the handler returns, so
            // returning the original macro leaves that macro unchanged.
            return MacroProcessor.ProcessMacros(text, objectName, parameters, TransformToDataMacrosHandler);
        }


        /// <summary>
        /// Transforms matched macro expression.
        /// </summary>
        /// <param name="context">Macro context</param>
        private static string TransformToDataMacrosHandler(MacroProcessingContext context)
        {
            // Item1 is true only for nested macros reached through HandleParameterValue, and Item2
            // is true for XML columns.
            var parameters = (Tuple<bool, bool>)context.Parameter;
            bool isXML = parameters.Item2;

            string originalMacro = context.GetWholeMacroExpression();
            // XML columns store the macro encoded, so it is decoded here and encoded again before
            // it is returned.
            string innerExpr = isXML ? XmlHelper.XMLDecode(context.Expression) : context.Expression;

            // Inner macro is {$ SomeMacro | (default)something $}
            // Not {$Something$}, that's till the old macro $Something$
            if (context.MacroType == "$")
            {
                // For $ macros only the form with a pipe is converted. "{$general.ok$}" comes back
                // untouched, and so does any expression that starts with "=".
                string trimmedExpr = innerExpr.Trim();
                if (trimmedExpr.StartsWith("=") || !trimmedExpr.Contains("|"))
                {
                    return originalMacro;
                }
            }

            // Integrity is checked before the signature is removed, so the signature is restored
            // at the end only if the original was valid.
            bool wasSecureMacro = MacroSecurityProcessor.CheckMacroIntegrity(innerExpr);
            string securityParams;
            // The security parameters are taken off so that the parameter parser does not treat
            // them as ordinary parameters.
            innerExpr = MacroSecurityProcessor.RemoveMacroSecurityParams(innerExpr, out securityParams);

            string remainingParams, type;
            // The variable named type receives the rewritten inner expression, not the macro type.
            // remainingParams receives the supported parameters as |(name)value text.
            TransformParameters(innerExpr, context.MacroType, out type, out remainingParams, parameters.Item1);

            string newMacro;
            if (context.MacroType == "#")
            {
                // Custom macros become a ProcessCustomMacro call. For this type,
                // TransformParameters returns the expression as a quoted string and copies every
                // parameter into remainingParams, which is escaped here as a second string
                // argument.
                newMacro = "{% ProcessCustomMacro(" + type + ", \"" + MacroElement.EscapeSpecialChars(remainingParams) + "\") %}";
            }
            else if (context.MacroType == "?")
            {
                // Query-string macros keep their {? ?} delimiters. TransformParameters wraps their
                // base in QueryString[...] only when they are nested.
                newMacro = "{?" + type + remainingParams + "?}";
            }
            else
            {
                // Every other macro type becomes a {% %} data macro.
                newMacro = "{%" + type + remainingParams + "%}";
            }

            // A signature is added again only when the old macro was valid and actually carried
            // security parameters.
            if (wasSecureMacro && !String.IsNullOrEmpty(securityParams))
            {
                newMacro = MacroSecurityProcessor.AddSecurityParameters(newMacro, securityParams);
            }

            if (isXML)
            {
                newMacro = XmlHelper.XMLEncode(newMacro);
            }

            // Only macros that actually changed are logged, with the object label from the
            // processing context and both the old and the new text.
            if (originalMacro != newMacro)
            {
                CoreServices.EventLog.LogEvent("I", "MacroCompatibility", "TRANSFORMTODATAMACROS", "Object: " + context.Replacement + "<br/><br/>Old macro: " + originalMacro + "<br/><br/>New macro: " + newMacro);
            }
            return newMacro;
        }


        /// <summary>
        /// Splits the expression at the first parameter token or "|" operator. The part before it
        /// becomes the base expression, and the parameters after it are collected as name/value
        /// pairs. The base is then wrapped according to the macro type, and each unsupported
        /// parameter is folded around it in order. For "key | text" with type $, the base becomes
        /// GetResourceString("key ") and "|(default)" plus the text collected after the bar is
        /// appended at the end.
        /// </summary>
        private static void TransformParameters(string expression, string type, out string innerExpr, out string remainingParams, bool wasInnerMacro)
        {
            remainingParams = "";
            innerExpr = expression;

            // These two lists are filled in parallel and read later by the same index. A "|"
            // operator adds to both lists at once.
            List<string> paramNames = new List<string>();
            List<string> paramValues = new List<string>();

            // Parse with invisible macros, because they can contain invisible parameters (before aspx parsing)
            List<MacroElement> expr = MacroElement.ParseExpression(expression, true);

            // Flips to true once and stays true, so every element after the first parameter counts
            // as part of the parameters.
            bool paramsStarted = false;
            // Set when an emptystring or zero identifier is replaced, so that the base is rebuilt
            // from the parsed elements instead of copied from the raw text.
            bool parameterlessLiteral = false;

            string innerExpressionWithoutParams = "";

            for (int i = 0; i < expr.Count; i++)
            {
                var macroElement = expr[i];
                if (macroElement.Type == ElementType.Identifier)
                {
                    // Translate special identifiers
                    if (macroElement.Expression.EqualsCSafe("emptystring", true))
                    {
                        // The identifier emptystring becomes the string literal "".
                        macroElement = new MacroElement(ElementType.String, "\"\"", "", macroElement.StartIndex);
                        parameterlessLiteral = true;
                    }
                    else if (macroElement.Expression.EqualsCSafe("zero", true))
                    {
                        // The identifier zero becomes the integer literal 0.
                        macroElement = new MacroElement(ElementType.Integer, "0", 0, macroElement.StartIndex);
                        parameterlessLiteral = true;
                    }
                }

                if (!paramsStarted)
                {
                    if (macroElement.Type == ElementType.Parameter || (macroElement.Type == ElementType.Operator && macroElement.Expression == "|"))
                    {
                        // The base is cut from the raw expression at the token's start index, so
                        // literal replacements made before this point take effect only through the
                        // override after the loop.
                        innerExpr = expression.Substring(0, macroElement.StartIndex);
                        paramsStarted = true;
                    }
                }

                if (paramsStarted)
                {
                    if (expr[i].Type == ElementType.Parameter)
                    {
                        // Removes the first two characters and the last one from the token. A
                        // token such as "|(toupper)" gives "toupper", and any parentheses left
                        // over are trimmed again in the later passes.
                        paramNames.Add(macroElement.Expression.Substring(2, macroElement.Expression.Length - 3));
                    }
                    else if (macroElement.Type == ElementType.ParameterValue)
                    {
                        paramValues.Add(macroElement.Expression);
                    }
                        // ( | expression) is the same as ((defaultimplicit)expression)
                    else if (macroElement.Type == ElementType.Operator && macroElement.Expression == "|")
                    {
                        // A bare bar is treated as an implicit default parameter; its value is
                        // everything up to the next parameter or bar.
                        paramNames.Add("defaultimplicit");

                        // Put together whole parameter
                        string exprPart = "";
                        // Joins the expressions of the following elements. The outer loop still
                        // visits those elements afterwards, but they are neither parameters nor
                        // parameter values, so they are not added a second time.
                        for (int j = i + 1; j < expr.Count; j++)
                        {
                            if (expr[j].Type == ElementType.Parameter || (expr[j].Type == ElementType.Operator && expr[j].Expression == "|"))
                            {
                                break;
                            }

                            exprPart += expr[j].Expression;
                        }

                        paramValues.Add(exprPart);
                    }
                }
                else
                {
                    // Rebuilds the base from the (possibly replaced) elements, for use when a
                    // literal replacement happened.
                    innerExpressionWithoutParams += macroElement.Expression;
                }
            }

            // Use the overriden inner expression
            if (parameterlessLiteral)
            {
                // For example "emptystring|(default)x" gets the base "" rather than the raw
                // identifier text.
                innerExpr = innerExpressionWithoutParams;
            }

            // The base is wrapped according to the old macro type. For example, "@" with "UserID"
            // gives Cookies["UserID"] and "&" gives Path["UserID"].
            switch (type)
            {
                // Cookie
                case "@":
                    innerExpr = "Cookies[\"" + MacroElement.EscapeSpecialChars(innerExpr) + "\"]";
                    break;

                // Url Path
                case "&":
                    innerExpr = "Path[\"" + MacroElement.EscapeSpecialChars(innerExpr) + "\"]";
                    break;

                // Resource string macro
                case "$":
                    innerExpr = "GetResourceString(\"" + MacroElement.EscapeSpecialChars(innerExpr) + "\")";
                    break;

                // For custom macros the base becomes a plain quoted string, which the handler
                // passes to ProcessCustomMacro.
                case "#":
                    innerExpr = "\"" + MacroElement.EscapeSpecialChars(innerExpr) + "\"";
                    break;

                case "?":
                    // Only nested query macros become QueryString[...] lookups. Top-level ones
                    // keep their raw expression because the handler keeps the {? ?} form.
                    if (wasInnerMacro)
                    {
                        innerExpr = "QueryString[\"" + MacroElement.EscapeSpecialChars(innerExpr) + "\"]";
                    }
                    break;
            }

            // In the first pass, truevalue, falsevalue and the defaults are collected, because
            // every condition built in the second pass needs them whatever their position among
            // the parameters.
            string trueValue = null;
            string falseValue = null;
            string defaultValue = null;
            string[] nestedMacroTypes = new string[paramNames.Count];
            string[] resolvedValues = new string[paramNames.Count];

            for (int i = 0; i < paramNames.Count; i++)
            {
                string name = paramNames[i].Trim('(', ')');
                string originalValue = MacroProcessor.UnescapeParameterValue(paramValues[i]);
                // Nested macros in a value are converted into an expression, and
                // nestedMacroTypes[i] is left non-null only when that happened.
                var value = HandleParameterValue(originalValue, type, out nestedMacroTypes[i]).Trim();

                if (nestedMacroTypes[i] != null)
                {
                    // A nested value is used as code: the resolved and trimmed expression replaces
                    // the text for this pass and is stored for the second pass.
                    originalValue = value;
                    resolvedValues[i] = value;
                }

                switch (name.ToLowerCSafe())
                {
                    // Set the true value for the innerExpr result
                    case "truevalue":
                        // Plain text is quoted as a string literal; a nested expression is
                        // inserted as it is.
                        trueValue = GetLiteral(originalValue, nestedMacroTypes[i]);
                        break;

                    // Set the false value for the innerExpr result
                    case "falsevalue":
                        falseValue = GetLiteral(originalValue, nestedMacroTypes[i]);
                        break;

                    // Set the default value for the innerExpr result
                    // Implicit default & explicit default
                    case "":
                    case "defaultimplicit":
                        // Both the explicit empty name and an implicit bar default are kept as raw
                        // text and appended as "|(default)" after all the other parameters.
                        defaultValue = originalValue;
                        break;
                }
            }

            // The second pass applies the parameters in the order they were written. Each
            // TransformParam call wraps the result of the previous one.
            for (int i = 0; i < paramNames.Count; i++)
            {
                string name = paramNames[i].Trim('(', ')');
                string value = paramValues[i];

                value = MacroProcessor.UnescapeParameterValue(value);
                // Supported parameters, and every parameter of a custom macro, are carried over
                // unchanged as |(name)value text instead of being rewritten.
                if (IsSupportedParam(name) || type == "#")
                {
                    remainingParams += "|(" + name + ")" + value;
                    continue;
                }

                if (nestedMacroTypes[i] != null)
                {
                    // For a nested value the converted expression is used instead of the original
                    // macro text.
                    value = resolvedValues[i];
                }

                // Names without a case in TransformParam, such as truevalue, falsevalue and
                // defaultimplicit, leave the expression unchanged.
                innerExpr = TransformParam(innerExpr, name, value, trueValue, falseValue, nestedMacroTypes[i]);
            }

            if (defaultValue != null)
            {
                // The default is appended last, so it applies to the whole rewritten expression.
                innerExpr = innerExpr.Trim() + "|(default)" + defaultValue;
            }
        }


        /// <summary>
        /// Handles the value of the parameter, and resolves possible nested macros. Returns resolved value.
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="type">Original macro type</param>
        /// <param name="wasNestedMacro">Was it nested macro</param>
        private static string HandleParameterValue(string value, string type, out string wasNestedMacro)
        {
            // The value is transformed as a nested macro, except under a query macro, so nested
            // query macros become QueryString[...] lookups. Parameter values are never treated as
            // XML.
            string newVal = TransformToDataMacros(value, new Tuple<bool, bool>(type != "?", false));

            // If was nested macro, add string inner expresions as is
            if (value != newVal)
            {
                // The marker only signals that a nested macro was found; callers check it only for
                // null.
                wasNestedMacro = "%";

                // Turns the converted text into string concatenation. The text around each macro
                // stays quoted, and each macro expression is spliced in with " + ... + ". For
                // example, ID{%QueryString["id"]%} first becomes "ID" + QueryString["id"] + "".
                newVal = "\"" + MacroProcessor.ProcessMacros(newVal, null, null, (MacroProcessingContext x) => "\" + " + x.Expression.Trim() + " + \"") + "\"";
                // Removes the empty string pieces at either end, so the example above ends as "ID"
                // + QueryString["id"].
                newVal = newVal.Replace("\"\" + ", "").Replace(" + \"\"", "");
                return newVal;
            }
            wasNestedMacro = null;
            return value;
        }


        /// <summary>
        /// Get literal representation of the specific value
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="nestedMacroType">If not null, the literal is a nested macro inner expression, so it does not need any extra syntax</param>
        private static string GetLiteral(string value, string nestedMacroType)
        {
            // A nested value is already an expression and is returned as it is.
            if (nestedMacroType != null)
            {
                return value;
            }
            else
            {
                // Plain values become escaped string literals, for example Yes becomes "Yes".
                return "\"" + MacroElement.EscapeSpecialChars(value) + "\"";
            }
        }


        /// <summary>
        /// Places the true-false value condition into inner expression as a C# code
        /// </summary>
        private static string GetTrueFalseValueCondition(string innerExpr, string trueValue, string falseValue)
        {
            if ((trueValue != null) && (falseValue != null))
            {
                // With both branches given, for example, X > 5 becomes if (X > 5) { "Yes" } else {
                // "No" }.
                innerExpr = "if (" + innerExpr.Trim() + ") { " + trueValue + " } else { " + falseValue + " }";
            }
            else if (trueValue != null)
            {
                // With only a true value, the else branch gives an empty string.
                innerExpr = "if (" + innerExpr.Trim() + ") { " + trueValue + " } else { \"\" }";
            }
            else if (falseValue != null)
            {
                // With only a false value, the condition is negated so that the false value still
                // comes out of the first branch, and the other case gives an empty string.
                innerExpr = "if (!(" + innerExpr.Trim() + ")) { " + falseValue + " } else { \"\" }";
            }
            // With neither value set, the bare condition or arithmetic expression is returned.
            return innerExpr;
        }


        /// <summary>
        /// Transforms parameter to modifier. Return transformed inner code.
        /// </summary>
        /// <param name="innerExpr">Inner expression</param>
        /// <param name="name">Parameter name</param>
        /// <param name="value">Parameter value</param>
        /// <param name="trueValue">True value</param>
        /// <param name="falseValue">False value</param>
        /// <param name="nestedMacroType">If not null, it is the first character of nested macro, at the end of macro string it is added accordingly</param>
        private static string TransformParam(string innerExpr, string name, string value, string trueValue, string falseValue, string nestedMacroType)
        {
            MacroMethod method;

            switch (name.ToLowerCSafe())
            {
                case "saveas":
                    // The value is used as a variable name: with value tmp, the result is the
                    // statement tmp = X;.
                    return value + " = " + innerExpr + ";";

                case "lowerthan":
                    // Comparison and arithmetic values are inserted as raw code, so "5" gives X <
                    // 5.
                    return GetTrueFalseValueCondition(innerExpr + " < " + value, trueValue, falseValue);

                case "greaterthan":
                    return GetTrueFalseValueCondition(innerExpr + " > " + value, trueValue, falseValue);

                case "multiply":
                    return GetTrueFalseValueCondition(innerExpr + " * " + value, trueValue, falseValue);

                case "divide":
                    // Division is parenthesized so that it stays grouped when wrapped in a
                    // condition or followed by later operators.
                    return GetTrueFalseValueCondition("(" + innerExpr + " / " + value + ")", trueValue, falseValue);

                case "matches":
                case "startswith":
                case "endswith":
                case "contains":
                    // The method's registered name is used for the call. The value is always
                    // quoted as escaped text here, rather than passed through GetLiteral.
                    return GetTrueFalseValueCondition(GetMethod(name).Name + "(" + innerExpr + ", \"" + MacroElement.EscapeSpecialChars(value) + "\")", trueValue, falseValue);

                case "notequals":
                    // GetLiteral quotes plain text but inserts a nested expression as it is, so X
                    // != "abc" or X != someExpr.
                    return GetTrueFalseValueCondition(innerExpr + " != " + GetLiteral(value, nestedMacroType), trueValue, falseValue);

                case "equals":
                    return GetTrueFalseValueCondition(innerExpr + " == " + GetLiteral(value, nestedMacroType), trueValue, falseValue);

                case "add":
                    // Numeric values are added as numbers and anything else as a string: "5" gives
                    // X + 5, while "abc" gives X + "abc".
                    return ValidationHelper.IsDouble(value) ? innerExpr + " + " + value : innerExpr + " + " + GetLiteral(value, nestedMacroType);

                case "clear":
                    // clear drops the whole expression built so far and leaves an empty string.
                    return "\"\"";

                case "substring":
                    // Parse parameter
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The value "2;3" gives Substring(X, 2, 3), and non-numeric parts become
                        // 0. The value "2" is inserted raw as Substring(X, 2). An empty value, or
                        // one with more than two parts, leaves the expression unchanged.
                        string[] values = value.Split(new[] { ';' });
                        if (values.Length == 2)
                        {
                            int start = ValidationHelper.GetInteger(values[0], 0);
                            int length = ValidationHelper.GetInteger(values[1], 0);
                            return "Substring(" + innerExpr + ", " + start + ", " + length + ")";
                        }
                        if (values.Length == 1)
                        {
                            return "Substring(" + innerExpr + ", " + value + ")";
                        }
                    }
                    break;

                case "trim":
                case "trimstart":
                case "trimend":
                    // The function name is the parameter name as written. With an empty value only
                    // the expression is passed; otherwise the value is passed as a literal.
                    return string.IsNullOrEmpty(value) ? name + "(" + innerExpr + ")" : name + "(" + innerExpr + ", " + GetLiteral(value, nestedMacroType) + ")";

                case "replace":
                case "regexreplace":
                    string replaced = "";
                    // "(with)" separates the search text from the replacement and is matched
                    // case-insensitively; the 6 skips its length. For example "a(with)b" gives
                    // replace(X, "a", "b").
                    int index = value.IndexOfCSafe("(with)", true);
                    if (index >= 0)
                    {
                        replaced = value.Substring(0, index);
                        string replacement = value.Substring(index + 6);
                        return name + "(" + innerExpr + ", \"" + MacroElement.EscapeSpecialChars(replaced) + "\", \"" + MacroElement.EscapeSpecialChars(replacement) + "\")";
                    }
                    else
                    {
                        replaced = value;
                        // Without the separator, the whole value is the search text and the
                        // replacement is an empty string.
                        return name + "(" + innerExpr + ", " + GetLiteral(value, nestedMacroType) + ", \"\")";
                    }


                case "padleft":
                case "padright":
                    {
                        // Set the default value
                        int length = 0;
                        string character = " ";

                        // Get custom character
                        int index2 = value.IndexOfCSafe("(with)", true);
                        if (index2 >= 0)
                        {
                            // "5(with)0" gives padleft(X, 5, "0"). A non-numeric length becomes 0.
                            length = ValidationHelper.GetInteger(value.Substring(0, index2), 0);
                            character = value.Substring(index2 + 6);
                            return name + "(" + innerExpr + ", " + length + ", \"" + MacroElement.EscapeSpecialChars(character) + "\")";
                        }
                        // Or get default value
                        else
                        {
                            length = ValidationHelper.GetInteger(value, 0);
                            // Without "(with)" the whole value is the length, so "5" gives
                            // padleft(X, 5) and the padding character is left to the method.
                            return name + "(" + innerExpr + ", " + length + ")";
                        }
                    }

                case "append":
                    // The expression is parenthesized so that the appended literal joins the whole
                    // of it.
                    return "(" + innerExpr + ") + " + GetLiteral(value, nestedMacroType);

                case "prepend":
                    return GetLiteral(value, nestedMacroType) + " + (" + innerExpr + ")";

                case "format":
                case "getitem":
                case "getproperty":
                case "getvalue":
                case "split":
                case "join":
                case "orderby":
                case "where":
                case "topn":
                case "columns":
                case "toint":
                case "tobool":
                case "toguid":
                case "todouble":
                case "todatetime":
                case "limitlength":
                case "pow":
                case "transform":
                case "applytransformation":
                case "tosearchdatetime":
                case "getmatch":
                    // These names map to registered methods that take one argument after the
                    // expression. If no method is found, the expression is returned unchanged.
                    method = GetMethod(name);
                    if (method == null)
                    {
                        break;
                    }

                    return method.Name + "(" + innerExpr + ", " + GetLiteral(value, nestedMacroType) + ")";

                case "resolvebbcode":
                case "urlencode":
                case "tolower":
                case "toupper":
                case "sin":
                case "cos":
                case "tan":
                case "sqrt":
                case "not":
                case "striptags":
                case "resolveurl":
                case "unresolveurl":
                case "mappath":
                case "jsescape":
                case "sqlescape":
                case "geturl":
                    method = GetMethod(name);
                    if (method == null)
                    {
                        break;
                    }
                    // These methods take only the expression; an unknown name leaves the
                    // expression unchanged.
                    return method.Name + "(" + innerExpr + ")";
            }

            // Parameters with no matching case, and cases that break, return the expression
            // unchanged.
            return innerExpr;
        }


        /// <summary>
        /// Indication of whether the given parameter name is supported.
        /// </summary>
        /// <param name="paramName">Parameter name</param>
        private static bool IsSupportedParam(string paramName)
        {
            // Names are compared in lowercase because the cached list is lowercased when it is
            // built.
            paramName = paramName.ToLowerCSafe();
            return SupportedParameters.Any(supportedParamName => (supportedParamName == paramName));
        }


        /// <summary>
        /// Gets macro method.
        /// </summary>
        private static MacroMethod GetMethod(string name)
        {
            // The general method registry is searched first, then the Math, System, String,
            // Convert and Util namespaces in that order, then the global scope. The first match
            // wins, and null means no method was found.
            MacroMethod method = MacroMethods.GetMethod(name);
            method = method ?? MacroMethodContainer.GetMethodForObject(MacroNamespace<MathNamespace>.Instance, name);
            method = method ?? MacroMethodContainer.GetMethodForObject(MacroNamespace<SystemNamespace>.Instance, name);
            method = method ?? MacroMethodContainer.GetMethodForObject(MacroNamespace<StringNamespace>.Instance, name);
            method = method ?? MacroMethodContainer.GetMethodForObject(MacroNamespace<ConvertNamespace>.Instance, name);
            method = method ?? MacroMethodContainer.GetMethodForObject(MacroNamespace<UtilNamespace>.Instance, name);
            method = method ?? MacroMethodContainer.GetMethodForObject("", name);

            return method;
        }

        #endregion
    }
}
