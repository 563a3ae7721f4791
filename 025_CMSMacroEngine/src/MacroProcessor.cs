using System;
using System.Text;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Finds the macros {X ... X} (X one of % ? @ &amp; $ #) in a text and replaces each by the text its handler returns.
    /// </summary>
    public static class MacroProcessor
    {
        private const string MACRO_TYPES = "%?@&$#";


        /// <summary>
        /// Replaces each macro of the text by the result of the handler. Macros nested in a macro (in its parameter values) belong to the outer one; an opening without its end stays as it is.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="replacement">Passed to the handler as MacroProcessingContext.Replacement</param>
        /// <param name="parameter">Passed to the handler as MacroProcessingContext.Parameter</param>
        /// <param name="handler">Returns the text of one macro</param>
        public static string ProcessMacros(string text, object replacement, object parameter, Func<MacroProcessingContext, string> handler)
        {
            if (string.IsNullOrEmpty(text) || (text.IndexOf('{') < 0))
            {
                return text;
            }

            var sb = new StringBuilder(text.Length);
            int pos = 0;
            int i = 0;
            while (i < text.Length - 1)
            {
                if ((text[i] == '{') && (MACRO_TYPES.IndexOf(text[i + 1]) >= 0))
                {
                    int end = FindEnd(text, i);
                    if (end >= 0)
                    {
                        sb.Append(text, pos, i - pos);
                        var ctx = new MacroProcessingContext(text, i, end + 2, text[i + 1].ToString(), replacement, parameter);
                        sb.Append(handler(ctx));
                        i = pos = end + 2;
                        continue;
                    }
                }
                i++;
            }
            sb.Append(text, pos, text.Length - pos);
            return sb.ToString();
        }


        /// <summary>
        /// Index of the closing "X" of the macro opened at start, or -1.
        /// </summary>
        private static int FindEnd(string text, int start)
        {
            char type = text[start + 1];
            int depth = 0;
            bool inString = false;
            for (int j = start + 2; j < text.Length - 1; j++)
            {
                char c = text[j];
                if ((type == '%') && (depth == 0))
                {
                    if (inString)
                    {
                        if (c == '\\')
                        {
                            j++;
                        }
                        else if (c == '"')
                        {
                            inString = false;
                        }
                        continue;
                    }
                    if (c == '"')
                    {
                        inString = true;
                        continue;
                    }
                }

                if ((c == '{') && (MACRO_TYPES.IndexOf(text[j + 1]) >= 0))
                {
                    depth++;
                    j++;
                }
                else if ((MACRO_TYPES.IndexOf(c) >= 0) && (text[j + 1] == '}'))
                {
                    if (depth == 0)
                    {
                        if (c == type)
                        {
                            return j;
                        }
                    }
                    else
                    {
                        depth--;
                    }
                    j++;
                }
            }
            return -1;
        }


        /// <summary>
        /// True for the columns that hold XML, whose macros are XML-encoded: names ending in XML, Properties, Parameters or Settings.
        /// </summary>
        public static bool IsXMLColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return false;
            }
            foreach (var suffix in new[] { "XML", "Properties", "Parameters", "Settings" })
            {
                if (columnName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Undoes the escaping of a parameter value: "\|" becomes "|" and "\\" becomes "\".
        /// </summary>
        public static string UnescapeParameterValue(string value)
        {
            if (string.IsNullOrEmpty(value) || (value.IndexOf('\\') < 0))
            {
                return value;
            }
            var sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                if ((value[i] == '\\') && (i + 1 < value.Length) && ((value[i + 1] == '|') || (value[i + 1] == '\\')))
                {
                    i++;
                }
                sb.Append(value[i]);
            }
            return sb.ToString();
        }
    }


    /// <summary>
    /// One macro found by MacroProcessor.
    /// </summary>
    public class MacroProcessingContext
    {
        private readonly string mText;
        private readonly int mStart;
        private readonly int mEnd;


        internal MacroProcessingContext(string text, int start, int end, string macroType, object replacement, object parameter)
        {
            mText = text;
            mStart = start;
            mEnd = end;
            MacroType = macroType;
            Replacement = replacement;
            Parameter = parameter;
        }


        /// <summary>
        /// The macro's character: "%", "?", "@", "&amp;", "$" or "#".
        /// </summary>
        public string MacroType { get; private set; }

        /// <summary>
        /// Text between the brackets.
        /// </summary>
        public string Expression
        {
            get { return mText.Substring(mStart + 2, mEnd - mStart - 4); }
        }

        public object Replacement { get; private set; }

        public object Parameter { get; private set; }


        /// <summary>
        /// The macro as written, brackets included.
        /// </summary>
        public string GetWholeMacroExpression()
        {
            return mText.Substring(mStart, mEnd - mStart);
        }
    }
}
