using System;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Settings of an evaluation; the properties marked with MacroParameterName are the macro parameters "|(name)value" of the same meaning.
    /// </summary>
    public class EvaluationParameters
    {
        /// <summary>
        /// Culture of the conversions.
        /// </summary>
        [MacroParameterName("culture")]
        public string Culture { get; set; }

        /// <summary>
        /// If true, the resolved values are HTML-encoded.
        /// </summary>
        [MacroParameterName("encode")]
        public bool EncodeResolvedValues { get; set; }

        /// <summary>
        /// The user the macro is evaluated for.
        /// </summary>
        [MacroParameterName("user")]
        public string UserName { get; set; }

        /// <summary>
        /// Value used when the result is null or empty.
        /// </summary>
        [MacroParameterName("default")]
        public string DefaultValue { get; set; }


        /// <summary>
        /// Copy of the settings.
        /// </summary>
        public EvaluationParameters Clone()
        {
            return (EvaluationParameters)MemberwiseClone();
        }
    }


    /// <summary>
    /// Names the macro parameter that sets the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MacroParameterNameAttribute : Attribute
    {
        /// <summary>
        /// Name of the parameter.
        /// </summary>
        public string ParameterName { get; private set; }


        public MacroParameterNameAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }
    }
}
