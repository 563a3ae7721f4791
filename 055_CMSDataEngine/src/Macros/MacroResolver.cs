using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Web;

using CMS.Core;
using CMS.GlobalHelper;
using CMS.MacroEngine;
using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Resolves the macros in texts: {% expression %}, {? query ?}, {@ cookie @}, {&amp; path &amp;}, {$ resource $} and {# custom #}, each with
    /// optional parameters "|(name)value" and a signature "|(user)name|(hash)H". Values come from the named sources, the source parameters and
    /// the anonymous source data of the resolver and its parents.
    /// </summary>
    public partial class MacroResolver
    {
        #region "Variables"

        /// <summary>
        /// True for the global resolver of a resolver kind.
        /// </summary>
        protected bool mIsGlobalResolver;

        /// <summary>
        /// Parent whose named sources this resolver sees.
        /// </summary>
        protected MacroResolver mParentResolver;

        /// <summary>
        /// Anonymous source objects, whose values are taken by name.
        /// </summary>
        protected object[] mSourceData;

        /// <summary>
        /// Named sources, aliases and callbacks (case-insensitive names).
        /// </summary>
        protected Dictionary<string, NamedSource> mSourceTables;

        /// <summary>
        /// Name/value rows.
        /// </summary>
        protected object[,] mSourceParameters;

        /// <summary>
        /// Culture of the macro being evaluated, from its (culture) parameter or the resolver's culture.
        /// </summary>
        protected string paramCulture;

        private EvaluationContext mContext;
        private EvaluationParameters mSettings;

        #endregion


        #region "Named sources"

        /// <summary>
        /// Named source: a value, a callback or an alias expression.
        /// </summary>
        protected internal class NamedSource
        {
            public object Value;
            public Func<EvaluationContext, object> Callback;
            public string AliasExpression;
            public bool IsPrioritized;
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Creates an empty resolver.
        /// </summary>
        public MacroResolver()
        {
        }


        /// <summary>
        /// Creates an empty resolver; the parameter has no meaning.
        /// </summary>
        public MacroResolver(bool dummy)
            : this()
        {
        }

        #endregion


        #region "Properties"

        public static bool AllowQueryMacros
        {
            get { return MacroStaticSettings.AllowQueryMacros; }
        }


        public static bool AllowCookieMacros
        {
            get { return MacroStaticSettings.AllowCookieMacros; }
        }


        public static bool AllowCustomMacros
        {
            get { return MacroStaticSettings.AllowCustomMacros; }
        }


        /// <summary>
        /// Context of the evaluations.
        /// </summary>
        public EvaluationContext Context
        {
            get { return mContext ?? (mContext = new EvaluationContext(this)); }
            set { mContext = value; }
        }


        /// <summary>
        /// Anonymous source objects.
        /// </summary>
        public object[] SourceData
        {
            get { return mSourceData; }
            set { mSourceData = value; }
        }


        /// <summary>
        /// Name/value rows.
        /// </summary>
        public object[,] SourceParameters
        {
            get { return mSourceParameters; }
            set { mSourceParameters = value; }
        }


        /// <summary>
        /// User the resolver acts for when a macro is not signed.
        /// </summary>
        public string UserName { get; set; }


        /// <summary>
        /// Macros replaced as they are before the others are resolved: rows of (macro text, value), e.g. {"{%amount%}", "12.5"}.
        /// </summary>
        public string[,] SpecialMacros { get; set; }


        /// <summary>
        /// User of the valid signature of the macro being evaluated, else null.
        /// </summary>
        public string ParamUser { get; protected set; }


        /// <summary>
        /// Default culture of the conversions.
        /// </summary>
        public string Culture { get; set; }


        /// <summary>
        /// Evaluation settings (e.g. EncodeResolvedValues).
        /// </summary>
        public EvaluationParameters Settings
        {
            get { return mSettings ?? (mSettings = new EvaluationParameters()); }
            set { mSettings = value; }
        }

        #endregion


        #region "Instances"

        /// <summary>
        /// New child of the engine's global resolver.
        /// </summary>
        public static MacroResolver GetInstance()
        {
            return MacroContext.GlobalResolver.CreateChild();
        }


        /// <summary>
        /// New resolver that sees this resolver's named sources.
        /// </summary>
        public virtual MacroResolver CreateChild()
        {
            return new MacroResolver { mParentResolver = this };
        }

        #endregion


        #region "Sources"

        /// <summary>
        /// The named value of this resolver, or null (aliases and callbacks are not evaluated).
        /// </summary>
        public object GetNamedSourceData(string name)
        {
            NamedSource source;
            return ((mSourceTables != null) && (name != null) && mSourceTables.TryGetValue(name, out source)) ? source.Value : null;
        }


        /// <summary>
        /// Sets the named value; null removes it.
        /// </summary>
        public void SetNamedSourceData(string name, object value, bool isPrioritized = true)
        {
            if (value == null)
            {
                if (mSourceTables != null)
                {
                    mSourceTables.Remove(name);
                }
                return;
            }
            SetNamedSource(name, new NamedSource { Value = value, IsPrioritized = isPrioritized });
        }


        /// <summary>
        /// Sets the named values of the table's rows (name, value); rows without a name are skipped.
        /// </summary>
        public void SetNamedSourceData(string[,] values, bool isPrioritized = true)
        {
            for (int i = 0; i < values.GetLength(0); i++)
            {
                if (!string.IsNullOrEmpty(values[i, 0]))
                {
                    SetNamedSourceData(values[i, 0], values[i, 1], isPrioritized);
                }
            }
        }


        /// <summary>
        /// Sets the named value computed on each use.
        /// </summary>
        public void SetNamedSourceDataCallback(string name, Func<EvaluationContext, object> callback, bool isPrioritized = true)
        {
            SetNamedSource(name, new NamedSource { Callback = callback, IsPrioritized = isPrioritized });
        }


        /// <summary>
        /// Makes the name evaluate the expression.
        /// </summary>
        public void AddSourceAlias(string alias, string expression)
        {
            SetNamedSource(alias, new NamedSource { AliasExpression = expression });
        }


        private void SetNamedSource(string name, NamedSource source)
        {
            if (mSourceTables == null)
            {
                mSourceTables = new Dictionary<string, NamedSource>(StringComparer.OrdinalIgnoreCase);
            }
            mSourceTables[name] = source;
        }


        /// <summary>
        /// Finds the value of the name: in the named sources, the source parameters and the source data of this resolver, then in the named sources of the parents.
        /// </summary>
        public virtual bool CheckDataSources(string expression, ref object result)
        {
            if (CheckNamedSources(expression, ref result))
            {
                return true;
            }

            if (mSourceParameters != null)
            {
                for (int i = 0; i < mSourceParameters.GetLength(0); i++)
                {
                    if (string.Equals(Convert.ToString(mSourceParameters[i, 0]), expression, StringComparison.OrdinalIgnoreCase))
                    {
                        result = mSourceParameters[i, 1];
                        return true;
                    }
                }
            }

            if (mSourceData != null)
            {
                foreach (var item in mSourceData)
                {
                    if ((item != null) && GetObjectValue(item, expression, ref result))
                    {
                        return true;
                    }
                }
            }

            for (var parent = mParentResolver; parent != null; parent = parent.mParentResolver)
            {
                if (parent.CheckNamedSources(expression, ref result))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Finds the value of the name for the evaluation (the evaluator's lookup, overridden by the resolvers of the parts).
        /// </summary>
        public virtual EvaluationResult CheckDataSources(string expression, EvaluationContext context)
        {
            object result = null;
            bool match = CheckDataSources(expression, ref result);
            return new EvaluationResult { Result = result, Match = match };
        }


        private bool CheckNamedSources(string name, ref object result)
        {
            NamedSource source;
            if ((mSourceTables == null) || (name == null) || !mSourceTables.TryGetValue(name, out source))
            {
                return false;
            }

            if (source.Callback != null)
            {
                result = source.Callback(Context);
            }
            else if (source.AliasExpression != null)
            {
                result = EvaluateExpression(MacroExpression.ParseExpression(source.AliasExpression), Context);
            }
            else
            {
                result = source.Value;
            }
            return true;
        }


        /// <summary>
        /// Gets the value of the column of the object: a context property, a data container column, a data row column, a dictionary item or a public property.
        /// </summary>
        public virtual bool GetObjectValue(object obj, string columnName, ref object result)
        {
            if ((obj == null) || string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            if (obj is IContext)
            {
                return ((IContext)obj).TryGetProperty(columnName, out result, Context.VirtualMode);
            }
            if (obj is IDataContainer)
            {
                return ((IDataContainer)obj).TryGetValue(columnName, out result);
            }
            if (obj is ISimpleDataContainer)
            {
                result = ((ISimpleDataContainer)obj).GetValue(columnName);
                return result != null;
            }

            var row = (obj is DataRowView) ? ((DataRowView)obj).Row : obj as DataRow;
            if (row != null)
            {
                if (!row.Table.Columns.Contains(columnName))
                {
                    return false;
                }
                result = (row[columnName] == DBNull.Value) ? null : row[columnName];
                return true;
            }

            var dictionary = obj as IDictionary;
            if (dictionary != null)
            {
                if (!dictionary.Contains(columnName))
                {
                    return false;
                }
                result = dictionary[columnName];
                return true;
            }

            var property = obj.GetType().GetProperty(columnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if ((property != null) && property.CanRead && (property.GetIndexParameters().Length == 0))
            {
                result = property.GetValue(obj, null);
                return true;
            }
            return false;
        }

        #endregion


        #region "Hooks"

        /// <summary>
        /// Resolves the path macro {&amp;path&amp;}; the base knows no path.
        /// </summary>
        public virtual void ResolvePathMacro(string expression, ref object result, out bool match)
        {
            match = false;
        }


        /// <summary>
        /// Resolves the custom macro {#name#}; the base knows none.
        /// </summary>
        public virtual void ResolveCustomMacro(string name, string expression, ref object result, out bool match)
        {
            match = false;
        }


        /// <summary>
        /// Date and time value to output for the expression.
        /// </summary>
        public virtual object GetDateTimeValue(string expression, DateTime value, string culture)
        {
            return value;
        }


        /// <summary>
        /// Applies the macro parameter to the result: encode, culture and default; other names leave the result as it is.
        /// </summary>
        protected virtual object ApplyParameter(object result, string name, string value, ref bool encode)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "encode":
                    encode = ValidationHelper.GetBoolean(value, encode);
                    break;

                case "culture":
                    paramCulture = value;
                    break;

                case "default":
                case "defaultimplicit":
                    if ((result == null) || ((result is string) && ((string)result).Length == 0))
                    {
                        result = value;
                    }
                    break;
            }
            return result;
        }


        /// <summary>
        /// Returns true if the user may read the object reached by the macro; the base allows all.
        /// </summary>
        public virtual bool CheckMacroSecurity(BaseInfo obj, string userName)
        {
            return true;
        }


        /// <summary>
        /// True for the names of the macro method namespaces: Math, String, Convert, System and Util.
        /// </summary>
        public virtual bool IsNamespace(string name)
        {
            return GetNamespaceInstance(name) != null;
        }


        /// <summary>
        /// The namespace object of the name, or null.
        /// </summary>
        public virtual object GetNamespaceInstance(string name)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "math": return MacroNamespace<MathNamespace>.Instance;
                case "string": return MacroNamespace<StringNamespace>.Instance;
                case "convert": return MacroNamespace<ConvertNamespace>.Instance;
                case "system": return MacroNamespace<SystemNamespace>.Instance;
                case "util": return MacroNamespace<UtilNamespace>.Instance;
            }
            return null;
        }

        #endregion


        #region "Resolving"

        /// <summary>
        /// Resolves the macros in the text. A macro whose signature is not valid, or whose evaluation fails, gives an empty string.
        /// </summary>
        public string ResolveMacros(string text)
        {
            for (int i = 0; (SpecialMacros != null) && (text != null) && (i < SpecialMacros.GetLength(0)); i++)
            {
                text = text.Replace(SpecialMacros[i, 0], SpecialMacros[i, 1]);
            }
            if (string.IsNullOrEmpty(text) || (text.IndexOf('{') < 0))
            {
                return text;
            }
            return MacroProcessor.ProcessMacros(text, null, null, ResolveMacro);
        }


        /// <summary>
        /// Resolves the macros in the text with the (name, value) rows as data; the resolved values are HTML-encoded when encode is true.
        /// </summary>
        public string ResolveMacros(string text, string[,] values, bool encode)
        {
            MacroResolver resolver = CreateChild();
            resolver.SourceParameters = values;
            resolver.Settings.EncodeResolvedValues = encode;
            return resolver.ResolveMacros(text);
        }


        private string ResolveMacro(MacroProcessingContext macro)
        {
            string oldParamUser = ParamUser;
            string oldCulture = paramCulture;
            try
            {
                string user, hash;
                string expression = MacroSecurityProcessor.GetSecurityParams(macro.Expression, out user, out hash);
                if ((user != null) || (hash != null))
                {
                    if (!MacroSecurityProcessor.CheckMacroIntegrity(macro.Expression))
                    {
                        CoreServices.EventLog.LogEvent("W", "MacroResolver", "MACROSIGNATURE", "The signature of the macro '" + macro.GetWholeMacroExpression() + "' is not valid, the macro is not resolved.");
                        return "";
                    }
                    ParamUser = user;
                }

                List<KeyValuePair<string, string>> parameters;
                expression = SplitParameters(expression, out parameters).Trim();
                foreach (var p in parameters)
                {
                    if (p.Key.Equals("culture", StringComparison.OrdinalIgnoreCase))
                    {
                        paramCulture = p.Value;
                    }
                }
                Context.Culture = paramCulture;

                object result = EvaluateMacro(macro.MacroType, expression);

                bool encode = Settings.EncodeResolvedValues;
                foreach (var p in parameters)
                {
                    string value = ResolveMacros(MacroProcessor.UnescapeParameterValue(p.Value));
                    result = ApplyParameter(result, p.Key, value, ref encode);
                }

                string text = ToText(expression, result);
                return encode ? HttpUtility.HtmlEncode(text) : text;
            }
            catch (Exception ex)
            {
                CoreServices.EventLog.LogException("MacroResolver", "RESOLVEMACRO", ex);
                return "";
            }
            finally
            {
                ParamUser = oldParamUser;
                paramCulture = oldCulture;
                Context.Culture = null;
            }
        }


        /// <summary>
        /// Splits "expr|(name)value|(name2)value2" (a bare "| value" is the implicit default) into the expression and its parameters.
        /// </summary>
        private static string SplitParameters(string expression, out List<KeyValuePair<string, string>> parameters)
        {
            parameters = new List<KeyValuePair<string, string>>();
            var tokens = CMS.MacroEngine.Internal.MacroElement.ParseExpression(expression, false);
            int first = tokens.FindIndex(t => (t.Type == CMS.MacroEngine.Internal.ElementType.Parameter) || ((t.Type == CMS.MacroEngine.Internal.ElementType.Operator) && (t.Expression == "|")));
            if (first < 0)
            {
                return expression;
            }

            for (int i = first; i < tokens.Count; i++)
            {
                var t = tokens[i];
                if (t.Type == CMS.MacroEngine.Internal.ElementType.Parameter)
                {
                    string value = ((i + 1 < tokens.Count) && (tokens[i + 1].Type == CMS.MacroEngine.Internal.ElementType.ParameterValue)) ? tokens[++i].Expression : "";
                    parameters.Add(new KeyValuePair<string, string>((string)t.Value, value));
                }
                else if ((t.Type == CMS.MacroEngine.Internal.ElementType.Operator) && (t.Expression == "|"))
                {
                    int next = tokens.FindIndex(i + 1, n => n.Type == CMS.MacroEngine.Internal.ElementType.Parameter);
                    int end = (next < 0) ? expression.Length : tokens[next].StartIndex;
                    parameters.Add(new KeyValuePair<string, string>("defaultimplicit", expression.Substring(t.StartIndex + 1, end - t.StartIndex - 1).Trim()));
                    i = (next < 0) ? tokens.Count : next - 1;
                }
            }
            return expression.Substring(0, tokens[first].StartIndex);
        }


        /// <summary>
        /// Value of the macro of the type.
        /// </summary>
        private object EvaluateMacro(string macroType, string expression)
        {
            object result = null;
            bool match;
            switch (macroType)
            {
                case "%":
                    return EvaluateExpression(MacroExpression.ParseExpression(expression), Context);

                case "?":
                    return GetSourceItem("QueryString", expression);

                case "@":
                    return GetSourceItem("Cookies", expression);

                case "&":
                    ResolvePathMacro(expression, ref result, out match);
                    return match ? result : null;

                case "$":
                    return ResHelper.GetString(expression);

                case "#":
                    if (AllowCustomMacros)
                    {
                        ResolveCustomMacro(expression, expression, ref result, out match);
                        return match ? result : null;
                    }
                    return null;
            }
            return null;
        }


        private object GetSourceItem(string sourceName, string name)
        {
            var source = CheckDataSources(sourceName, Context);
            object result = null;
            return (source.Match && GetObjectValue(source.Result, name, ref result)) ? result : null;
        }


        /// <summary>
        /// Text of the value: "" for null, true/false, dates and numbers in the culture, an info object's display name.
        /// </summary>
        private string ToText(string expression, object value)
        {
            if (value == null)
            {
                return "";
            }

            string cultureName = paramCulture ?? Culture;
            var culture = string.IsNullOrEmpty(cultureName) ? CultureInfo.CurrentCulture : new CultureInfo(cultureName);
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is DateTime)
            {
                value = GetDateTimeValue(expression, (DateTime)value, culture.Name);
            }
            if (value is IFormattable)
            {
                return ((IFormattable)value).ToString(null, culture);
            }
            if (value is BaseInfo)
            {
                return ((BaseInfo)value).Generalized.ObjectDisplayName;
            }
            return value.ToString();
        }

        #endregion


        /// <summary>
        /// Sets the objects whose values the macros read (by name) without naming them.
        /// </summary>
        public void SetAnonymousSourceData(params object[] data)
        {
            mSourceData = data;
        }


        /// <summary>
        /// The path with its path macros resolved against the current document's path by the request's resolver
        /// ("./" and "../" parts, {0}... segments); a path the resolver does not handle stays as it is.
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="escapeSpecChars">Not used: paths are resolved as they are</param>
        public static string ResolveCurrentPath(string path, bool escapeSpecChars = false)
        {
            object result = null;
            bool match;
            GetInstance().ResolvePathMacro(path, ref result, out match);
            return match ? Convert.ToString(result) : path;
        }
    }
}
