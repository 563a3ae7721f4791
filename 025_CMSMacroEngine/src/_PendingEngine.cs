// TEMPORARY: replaced by the engine core (WP-A) at merge
// Declarations of the engine types that 025's AbstractObjectCollectionMethods, MacroCompatibility and
// MacroExtensionContainer compile against, with the signatures of the issue 5 spec (sections 3 and 4).
// Only the parameter helpers and the evaluation context's culture and user work; the rest throws.

using System;
using System.Collections.Generic;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.MacroEngine;

namespace CMS.DataEngine
{
    public class MacroResolver
    {
        public MacroResolver()
        {
        }

        public string UserName { get; set; }

        public string ParamUser { get; protected set; }

        public string Culture { get; set; }
    }


    public class MacroMethods
    {
        public static MacroMethod GetMethod(string name)
        {
            throw new NotImplementedException();
        }
    }
}


namespace CMS.MacroEngine
{
    public class MacroMethod
    {
        public string Name { get; set; }
    }


    [AttributeUsage(AttributeTargets.Method)]
    public class MacroMethodAttribute : Attribute
    {
        public MacroMethodAttribute(Type returnType, string comment, int minimumParameters)
        {
        }
    }


    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class MacroMethodParamAttribute : Attribute
    {
        public MacroMethodParamAttribute(int index, string name, Type type, string comment)
        {
        }
    }


    public class MacroMethodContainer
    {
        protected static string GetStringParam(object value, string culture)
        {
            return ValidationHelper.GetString(value, "");
        }

        protected static int GetIntParam(object value)
        {
            return ValidationHelper.GetInteger(value, 0);
        }

        public static MacroMethod GetMethodForObject(object obj, string name)
        {
            throw new NotImplementedException();
        }

        public static void RegisterContainer(Type containerType, Type targetType)
        {
            throw new NotImplementedException();
        }
    }


    internal static partial class MacroRegistrations
    {
        static partial void RegisterCollections();
    }


    public class EvaluationContext
    {
        private string mCulture;

        public EvaluationContext(MacroResolver resolver)
        {
            Resolver = resolver;
        }

        public MacroResolver Resolver { get; private set; }

        public string Culture
        {
            get { return mCulture ?? Resolver.Culture; }
            set { mCulture = value; }
        }

        public string UserName
        {
            get { return Resolver.ParamUser ?? Resolver.UserName; }
        }
    }


    [AttributeUsage(AttributeTargets.Property)]
    public class MacroParameterNameAttribute : Attribute
    {
        public MacroParameterNameAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }


    public class EvaluationParameters
    {
        [MacroParameterName("culture")]
        public string Culture { get; set; }

        [MacroParameterName("encode")]
        public bool EncodeResolvedValues { get; set; }

        [MacroParameterName("user")]
        public string UserName { get; set; }

        [MacroParameterName("default")]
        public string DefaultValue { get; set; }
    }


    public class MacroProcessingContext
    {
        public string MacroType { get; set; }

        public string Expression { get; set; }

        public object Parameter { get; set; }

        public object Replacement { get; set; }

        public string GetWholeMacroExpression()
        {
            throw new NotImplementedException();
        }
    }


    public static class MacroProcessor
    {
        public static string ProcessMacros(string text, object replacement, object parameter, Func<MacroProcessingContext, string> handler)
        {
            throw new NotImplementedException();
        }

        public static bool IsXMLColumn(string columnName)
        {
            throw new NotImplementedException();
        }

        public static string UnescapeParameterValue(string value)
        {
            throw new NotImplementedException();
        }
    }


    public static class MacroSecurityProcessor
    {
        public static bool CheckMacroIntegrity(string expression)
        {
            throw new NotImplementedException();
        }

        public static string RemoveMacroSecurityParams(string expression, out string securityParams)
        {
            throw new NotImplementedException();
        }

        public static string AddSecurityParameters(string macro, string securityParams)
        {
            throw new NotImplementedException();
        }
    }


    public class MacroNamespace<T>
        where T : MacroNamespace<T>, new()
    {
        public static T Instance
        {
            get { throw new NotImplementedException(); }
        }
    }


    public class MathNamespace : MacroNamespace<MathNamespace>
    {
    }


    public class SystemNamespace : MacroNamespace<SystemNamespace>
    {
    }


    public class StringNamespace : MacroNamespace<StringNamespace>
    {
    }


    public class ConvertNamespace : MacroNamespace<ConvertNamespace>
    {
    }


    public class UtilNamespace : MacroNamespace<UtilNamespace>
    {
    }


    public abstract class MacroExtension
    {
    }


    public class MacroExtensionContainer<TContainer, TExtension>
        where TExtension : MacroExtension
    {
    }
}


namespace CMS.MacroEngine.Internal
{
    public enum ElementType
    {
        Identifier, String, Integer, Double, Boolean, Operator, Parameter, ParameterValue, Dot, Comma,
        LeftBracket, RightBracket, LeftIndexer, RightIndexer, LeftBrace, RightBrace, Keyword
    }


    public class MacroElement
    {
        public MacroElement(ElementType type, string expression, object value, int startIndex)
        {
            Type = type;
            Expression = expression;
            Value = value;
            StartIndex = startIndex;
        }

        public ElementType Type { get; private set; }

        public string Expression { get; private set; }

        public object Value { get; private set; }

        public int StartIndex { get; private set; }

        public static List<MacroElement> ParseExpression(string expression, bool supportInvisibleParameters)
        {
            throw new NotImplementedException();
        }

        public static string EscapeSpecialChars(string value)
        {
            throw new NotImplementedException();
        }
    }
}
