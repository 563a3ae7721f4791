/*
 * Turns macro text into a tree of MacroExpression nodes and hands evaluation of that tree to
 * MacroResolver. ParseExpression gets a flat token list from MacroElement.ParseExpression. A
 * recursive-descent Parser then walks the list, sharing one position, Pos. ParseOr calls ParseAnd,
 * ParseCompare, ParseAdd, ParseMul, ParseUnary and ParsePostfix in turn, so each later level binds
 * tighter. Every node records the trimmed source text it spans as CacheItemName, which ToString
 * returns.
 */
using System;
using System.Collections.Generic;

using CMS.MacroEngine.Internal;

namespace CMS.DataEngine
{
    /// <summary>
    /// Kind of a macro expression node.
    /// </summary>
    public enum ExpressionType
    {
        /// <summary>
        /// A literal. Property, Method and Index nodes may carry a Target, and Operator nodes keep
        /// their operands in Children.
        /// </summary>
        Value,
        Property,
        Method,
        Index,
        Operator
    }


    /// <summary>
    /// Node of a parsed macro expression: a literal, a name (data source or property of Target), a method call, an indexer or an operator over Children.
    /// </summary>
    public class MacroExpression
    {
        /// <summary>
        /// Decides which other members matter: Value only for literals, and Name for properties,
        /// methods and operators.
        /// </summary>
        public ExpressionType Type { get; private set; }

        /// <summary>
        /// Name of the property, method or operator.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Holds the token's parsed value for a literal node and is null for every other kind.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Object whose property, method or item is taken; null for a data source or a general method.
        /// </summary>
        public MacroExpression Target { get; private set; }

        /// <summary>
        /// Arguments of a method, the key of an indexer, the operands of an operator.
        /// </summary>
        public List<MacroExpression> Children { get; private set; }

        /// <summary>
        /// Source text of the expression, used as a cache key.
        /// </summary>
        public string CacheItemName { get; private set; }


        /// <summary>
        /// The constructor is private, so nodes come only from the parser. A null children list
        /// becomes an empty one, so evaluators can index and loop over Children without a null
        /// check.
        /// </summary>
        private MacroExpression(ExpressionType type, string name, object value, MacroExpression target, List<MacroExpression> children)
        {
            Type = type;
            Name = name;
            Value = value;
            Target = target;
            Children = children ?? new List<MacroExpression>();
        }


        /// <summary>
        /// Evaluates the expression with the resolver.
        /// </summary>
        public object Evaluate(MacroResolver resolver)
        {
            // The resolver's own Context is passed, so evaluation state comes from the resolver,
            // not from the node.
            return resolver.EvaluateExpression(this, resolver.Context);
        }


        public override string ToString()
        {
            // Returns the source slice taken at parse time, so a node shows the text it came from
            // rather than its structure.
            return CacheItemName;
        }


        #region "Parser"

        /// <summary>
        /// Parses the expression (without its parameters).
        /// </summary>
        /// <exception cref="FormatException">For a syntax error</exception>
        public static MacroExpression ParseExpression(string expression)
        {
            // Tokenizing and parsing are separate steps: MacroElement.ParseExpression supplies the
            // tokens, and the parser only consumes them.
            var parser = new Parser(expression, MacroElement.ParseExpression(expression, false));
            // Parsing starts at the loosest level, so 'a || b && c' becomes a || (b && c).
            var result = parser.ParseOr();
            // ParseOr stops at the first token it cannot use. Anything left over, such as the ')'
            // in 'a)', is reported as a syntax error instead of being ignored.
            if (parser.Pos < parser.Tokens.Count)
            {
                throw new FormatException("Unexpected '" + parser.Tokens[parser.Pos].Expression + "' in macro expression '" + expression + "'.");
            }
            return result;
        }


        private class Parser
        {
            /// <summary>
            /// The source text is kept for error messages and for cutting CacheItemName out of the
            /// source.
            /// </summary>
            private readonly string mText;
            public readonly List<MacroElement> Tokens;
            /// <summary>
            /// Index of the next unread token. Every parse method advances it, and ParseExpression
            /// reads it afterwards to find leftover tokens.
            /// </summary>
            public int Pos;


            public Parser(string text, List<MacroElement> tokens)
            {
                mText = text;
                Tokens = tokens;
            }


            private MacroElement Peek
            {
                // Returns null past the end, which is how every caller detects the end of input.
                get { return (Pos < Tokens.Count) ? Tokens[Pos] : null; }
            }


            private bool IsOperator(params string[] ops)
            {
                var t = Peek;
                // Matches on token text, but only for tokens the tokenizer typed as Operator.
                // Array.IndexOf gives -1 for any other text.
                return (t != null) && (t.Type == ElementType.Operator) && (Array.IndexOf(ops, t.Expression) >= 0);
            }


            /// <summary>
            /// Consumes the next token only if it has the given type. Otherwise it throws
            /// FormatException naming the token found, or 'the end'.
            /// </summary>
            private MacroElement Expect(ElementType type)
            {
                var t = Peek;
                if ((t == null) || (t.Type != type))
                {
                    throw new FormatException("Expected " + type + " at " + ((t == null) ? "the end" : "'" + t.Expression + "'") + " in macro expression '" + mText + "'.");
                }
                Pos++;
                return t;
            }


            private MacroExpression Node(ExpressionType type, string name, object value, MacroExpression target, List<MacroExpression> children, int start)
            {
                // The node ends where the last consumed token ends: its StartIndex plus its
                // length. For 'a + b' with start 0, after b is consumed (StartIndex 4, length 1)
                // the end is 5, so CacheItemName is 'a + b'.
                int end = (Pos > 0) ? Tokens[Pos - 1].StartIndex + Tokens[Pos - 1].Expression.Length : start;
                // Trim drops outer spaces, so the same expression with different surrounding
                // spacing gets the same cache key.
                return new MacroExpression(type, name, value, target, children) { CacheItemName = mText.Substring(start, end - start).Trim() };
            }


            private MacroExpression Binary(Func<MacroExpression> next, params string[] ops)
            {
                // The start is taken before the left operand is parsed, so every node built in the
                // loop spans from the first operand's first token.
                int start = (Peek != null) ? Peek.StartIndex : mText.Length;
                var left = next();
                // Each new node takes the previous result as its left child, which makes these
                // operators left-associative. '8 - 3 - 2' becomes (8 - 3) - 2, which evaluates to
                // 3.
                while (IsOperator(ops))
                {
                    string op = Tokens[Pos++].Expression;
                    var right = next();
                    left = Node(ExpressionType.Operator, op, null, null, new List<MacroExpression> { left, right }, start);
                }
                return left;
            }


            public MacroExpression ParseOr()
            {
                return Binary(ParseAnd, "||");
            }


            private MacroExpression ParseAnd()
            {
                return Binary(ParseCompare, "&&");
            }


            private MacroExpression ParseCompare()
            {
                // All six comparisons share one level, so 'a < b == c' groups as (a < b) == c.
                return Binary(ParseAdd, "==", "!=", "<", ">", "<=", ">=");
            }


            private MacroExpression ParseAdd()
            {
                return Binary(ParseMul, "+", "-");
            }


            private MacroExpression ParseMul()
            {
                return Binary(ParseUnary, "*", "/", "%");
            }


            private MacroExpression ParseUnary()
            {
                // The recursion lets prefixes stack, so '!!a' nests one node per operator. A
                // single child is what tells the evaluator the node is unary.
                if (IsOperator("!", "-"))
                {
                    int start = Peek.StartIndex;
                    string op = Tokens[Pos++].Expression;
                    var operand = ParseUnary();
                    return Node(ExpressionType.Operator, op, null, null, new List<MacroExpression> { operand }, start);
                }
                return ParsePostfix();
            }


            private List<MacroExpression> ParseArguments()
            {
                // Pos is expected on the '(' after a name. An immediate ')' gives an empty
                // argument list, so f() has no children.
                Expect(ElementType.LeftBracket);
                var args = new List<MacroExpression>();
                if ((Peek != null) && (Peek.Type == ElementType.RightBracket))
                {
                    Pos++;
                    return args;
                }
                while (true)
                {
                    // Each argument is a full expression, so 'f(a, b || c)' gets two children.
                    args.Add(ParseOr());
                    if ((Peek != null) && (Peek.Type == ElementType.Comma))
                    {
                        Pos++;
                        continue;
                    }
                    // Anything after an argument other than a comma or ')', including the end of
                    // input, throws here.
                    Expect(ElementType.RightBracket);
                    return args;
                }
            }


            private MacroExpression ParsePostfix()
            {
                int start = (Peek != null) ? Peek.StartIndex : mText.Length;
                var t = Peek;
                MacroExpression expr;
                // An empty expression, or an operator missing its right operand as in 'a +',
                // arrives here with no token left.
                if (t == null)
                {
                    throw new FormatException("Unexpected end of macro expression '" + mText + "'.");
                }

                switch (t.Type)
                {
                    // Every literal kind becomes a Value node carrying the tokenizer's parsed
                    // value.
                    case ElementType.String:
                    case ElementType.Integer:
                    case ElementType.Double:
                    case ElementType.Boolean:
                    case ElementType.Null:
                        Pos++;
                        expr = Node(ExpressionType.Value, null, t.Value, null, null, start);
                        break;

                    case ElementType.Identifier:
                        Pos++;
                        // A name directly followed by '(' is a call to a general method, with no
                        // Target. Otherwise it is a bare name that is resolved later as a
                        // namespace or data source.
                        if ((Peek != null) && (Peek.Type == ElementType.LeftBracket))
                        {
                            var args = ParseArguments();
                            expr = Node(ExpressionType.Method, t.Expression, null, null, args, start);
                        }
                        else
                        {
                            expr = Node(ExpressionType.Property, t.Expression, null, null, null, start);
                        }
                        break;

                    // Parentheses only group and create no node. The inner node keeps its own
                    // narrower CacheItemName.
                    case ElementType.LeftBracket:
                        Pos++;
                        expr = ParseOr();
                        Expect(ElementType.RightBracket);
                        break;

                    default:
                        throw new FormatException("Unexpected '" + t.Expression + "' in macro expression '" + mText + "'.");
                }

                // Member access, calls and indexers chain left to right, each wrapping the
                // previous node as Target. 'a.b(1)[2]' becomes Index(Method b with Target Property
                // a and argument 1) with key 2.
                while (Peek != null)
                {
                    if (Peek.Type == ElementType.Dot)
                    {
                        Pos++;
                        // A dot must be followed by a name, so 'a.' and 'a.1' throw through
                        // Expect.
                        string name = Expect(ElementType.Identifier).Expression;
                        if ((Peek != null) && (Peek.Type == ElementType.LeftBracket))
                        {
                            var args = ParseArguments();
                            expr = Node(ExpressionType.Method, name, null, expr, args, start);
                        }
                        else
                        {
                            expr = Node(ExpressionType.Property, name, null, expr, null, start);
                        }
                    }
                    else if (Peek.Type == ElementType.LeftIndexer)
                    {
                        Pos++;
                        // The key is a full expression and becomes the node's only child.
                        var key = ParseOr();
                        Expect(ElementType.RightIndexer);
                        expr = Node(ExpressionType.Index, null, null, expr, new List<MacroExpression> { key }, start);
                    }
                    else
                    {
                        break;
                    }
                }
                return expr;
            }
        }

        #endregion
    }
}
