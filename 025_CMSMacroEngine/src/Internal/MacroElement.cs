/*
 * Tokenizes macro expression text into a flat list of MacroElement tokens, each holding its kind,
 * source text, parsed value and offset. ParseExpression walks the text once and picks a branch by
 * the current character: quoted strings, numbers, identifiers and keywords, named parameters, then
 * punctuation and operators, skipping whitespace between tokens. EscapeSpecialChars produces the
 * escapes that the string branch reads back, so text escaped by it and wrapped in quotes parses to
 * the original value. Private setters leave a token unchanged once it is built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CMS.MacroEngine.Internal
{
    /// <summary>
    /// Kind of a macro expression token.
    /// </summary>
    public enum ElementType
    {
        Identifier,
        String,
        Integer,
        Double,
        Boolean,
        Null,
        Operator,
        /// <summary>
        /// Value is the name between "|(" and ")".
        /// </summary>
        Parameter,
        /// <summary>
        /// Raw text that follows a parameter, with escapes kept as written.
        /// </summary>
        ParameterValue,
        Dot,
        Comma,
        Semicolon,
        LeftBracket,
        RightBracket,
        LeftIndexer,
        RightIndexer,
        LeftBrace,
        RightBrace
    }


    /// <summary>
    /// Token of a macro expression: its type, source text, value and offset in the expression.
    /// </summary>
    public class MacroElement
    {
        /// <summary>
        /// Checked in this order, and the first prefix match wins, so each two-character operator
        /// must stay ahead of its one-character prefix: "&lt;=" yields one token, not "&lt;" then
        /// "=". A lone "|" is reached last, and so is a "|(" with no ")" after it.
        /// </summary>
        private static readonly string[] mOperators = { "==", "!=", "<=", ">=", "&&", "||", "<", ">", "+", "-", "*", "/", "%", "!", "=", "|" };


        public ElementType Type { get; private set; }

        /// <summary>
        /// Source text of the token.
        /// </summary>
        public string Expression { get; private set; }

        /// <summary>
        /// Parsed value: unescaped text for String, int or long for Integer, double for Double,
        /// bool for Boolean, null for Null, the bare name for Parameter and the token text for the
        /// rest.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Offset of the token in the parsed expression.
        /// </summary>
        public int StartIndex { get; private set; }


        public MacroElement(ElementType type, string expression, object value, int startIndex)
        {
            Type = type;
            Expression = expression;
            Value = value;
            StartIndex = startIndex;
        }


        /// <summary>
        /// Splits the expression into tokens. "|(name)" is one Parameter token, followed by the raw text up to the next "|(" as one ParameterValue token.
        /// </summary>
        /// <param name="expression">Expression</param>
        /// <param name="supportInvisibleParameters">Accepted for the callers, no effect</param>
        /// <exception cref="FormatException">For an unterminated string or an unknown character</exception>
        public static List<MacroElement> ParseExpression(string expression, bool supportInvisibleParameters)
        {
            var result = new List<MacroElement>();
            // A null expression yields an empty list.
            string s = expression ?? "";
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                // Offset of the token's first character, used for StartIndex and in the
                // unterminated-string message.
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length)
                        {
                            throw new FormatException("Unterminated string at position " + start + ".");
                        }
                        char ch = s[i++];
                        if (ch == '"')
                        {
                            break;
                        }
                        // A backslash takes the next character: n, r and t become control
                        // characters and anything else is kept as is, so \" gives a quote and \\ a
                        // backslash. A backslash as the last character is appended as itself, and
                        // the loop then throws as unterminated.
                        if ((ch == '\\') && (i < s.Length))
                        {
                            char e = s[i++];
                            sb.Append((e == 'n') ? '\n' : (e == 'r') ? '\r' : (e == 't') ? '\t' : e);
                        }
                        else
                        {
                            sb.Append(ch);
                        }
                    }
                    // Expression keeps the quotes and escapes; Value is the decoded text, e.g.
                    // "a\"b" gives a"b.
                    result.Add(new MacroElement(ElementType.String, s.Substring(start, i - start), sb.ToString(), start));
                }
                else if (char.IsDigit(c))
                {
                    while ((i < s.Length) && char.IsDigit(s[i])) i++;
                    // A dot counts as a decimal point only when a digit follows it: "12.5" becomes
                    // Double 12.5, while "12.x" becomes Integer 12, then Dot, then Identifier.
                    if ((i + 1 < s.Length) && (s[i] == '.') && char.IsDigit(s[i + 1]))
                    {
                        i++;
                        while ((i < s.Length) && char.IsDigit(s[i])) i++;
                        string d = s.Substring(start, i - start);
                        result.Add(new MacroElement(ElementType.Double, d, double.Parse(d, CultureInfo.InvariantCulture), start));
                    }
                    else
                    {
                        string n = s.Substring(start, i - start);
                        int iv;
                        // Digits that overflow int are parsed as long: "3000000000" gives a long,
                        // "42" an int.
                        object v = int.TryParse(n, NumberStyles.None, CultureInfo.InvariantCulture, out iv) ? (object)iv : long.Parse(n, CultureInfo.InvariantCulture);
                        result.Add(new MacroElement(ElementType.Integer, n, v, start));
                    }
                }
                else if (char.IsLetter(c) || (c == '_'))
                {
                    while ((i < s.Length) && (char.IsLetterOrDigit(s[i]) || (s[i] == '_'))) i++;
                    string id = s.Substring(start, i - start);
                    // Keywords match case-insensitively, so "TRUE" and "Null" are keywords too,
                    // while Expression keeps the case as written.
                    switch (id.ToLowerInvariant())
                    {
                        case "true":
                        case "false":
                            // Only "true" has four letters, so the length gives the value in any
                            // case.
                            result.Add(new MacroElement(ElementType.Boolean, id, id.Length == 4, start));
                            break;
                        case "null":
                            result.Add(new MacroElement(ElementType.Null, id, null, start));
                            break;
                        default:
                            result.Add(new MacroElement(ElementType.Identifier, id, id, start));
                            break;
                    }
                }
                else if ((c == '|') && (i + 1 < s.Length) && (s[i + 1] == '(') && (s.IndexOf(')', i) > 0))
                {
                    // Named parameter "|(name)value"
                    int close = s.IndexOf(')', i);
                    // For "|(culture)en-us" this token has Expression "|(culture)" and Value
                    // "culture", and the loop below yields ParameterValue "en-us", starting right
                    // after ")".
                    result.Add(new MacroElement(ElementType.Parameter, s.Substring(i, close - i + 1), s.Substring(i + 2, close - i - 2), i));
                    i = close + 1;
                    int valueStart = i;
                    // The value runs to the next "|(" or to the end; a backslash skips the
                    // character after it, so "\|(" stays inside the value.
                    while ((i < s.Length) && !((s[i] == '|') && (i + 1 < s.Length) && (s[i + 1] == '(')))
                    {
                        i += (s[i] == '\\') ? 2 : 1;
                    }
                    // A trailing backslash steps i one past the end; this clamps i before
                    // Substring.
                    i = Math.Min(i, s.Length);
                    string value = s.Substring(valueStart, i - valueStart);
                    result.Add(new MacroElement(ElementType.ParameterValue, value, value, valueStart));
                }
                else
                {
                    ElementType type;
                    string token = null;
                    switch (c)
                    {
                        case '.': type = ElementType.Dot; break;
                        case ',': type = ElementType.Comma; break;
                        case ';': type = ElementType.Semicolon; break;
                        case '(': type = ElementType.LeftBracket; break;
                        case ')': type = ElementType.RightBracket; break;
                        case '[': type = ElementType.LeftIndexer; break;
                        case ']': type = ElementType.RightIndexer; break;
                        case '{': type = ElementType.LeftBrace; break;
                        case '}': type = ElementType.RightBrace; break;
                        default:
                            // Any other character must start one of mOperators, else the
                            // expression is rejected.
                            type = ElementType.Operator;
                            foreach (var op in mOperators)
                            {
                                if (string.CompareOrdinal(s, i, op, 0, op.Length) == 0)
                                {
                                    token = op;
                                    break;
                                }
                            }
                            if (token == null)
                            {
                                throw new FormatException("Unexpected character '" + c + "' at position " + i + ".");
                            }
                            break;
                    }
                    // Punctuation tokens are their single character and operators keep the matched
                    // text, so i moves on by one or two.
                    token = token ?? c.ToString();
                    i += token.Length;
                    result.Add(new MacroElement(type, token, token, start));
                }
            }
            return result;
        }


        /// <summary>
        /// Escapes the text for a double-quoted string literal of a macro.
        /// </summary>
        public static string EscapeSpecialChars(string text)
        {
            // Null and empty come back unchanged.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            // Backslashes are doubled first so that the ones added for quotes and control
            // characters are not doubled again: a"b\ becomes a\"b\\.
            return text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
        }
    }
}
