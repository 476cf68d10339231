// Stand-in for Telerik's expression support (Telerik.Data.Expressions): the process-wide
// ExpressionContext whose public methods grid expressions call, and a small evaluator for the
// expressions grid columns hold: function calls over column names, e.g.
// FormatCellContent(CategoryName,BodySite).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telerik.Data.Expressions
{
    /// <summary>Functions available to expressions: every public instance method of the current
    /// Context (a derived class adds its own).</summary>
    public class ExpressionContext
    {
        private static ExpressionContext context = new ExpressionContext();

        public static ExpressionContext Context
        {
            get { return context; }
            set { context = value ?? new ExpressionContext(); }
        }

        /// <summary>Calls the named function of this context with the given arguments.</summary>
        internal object Invoke(string name, object[] args)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)
                                  && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new InvalidOperationException("Unknown expression function: " + name + "/" + args.Length);
            }
            return method.Invoke(this, args);
        }
    }

    /// <summary>A parsed expression; Evaluate resolves names through the given lookup.</summary>
    internal abstract class ExpressionNode
    {
        public abstract object Evaluate(Func<string, object> lookup);

        public static ExpressionNode Parse(string text)
        {
            Parser parser = new Parser(text);
            ExpressionNode node = parser.ParseTerm();
            parser.SkipSpace();
            if (!parser.AtEnd)
            {
                throw new FormatException("Unexpected text in expression: " + text);
            }
            return node;
        }

        private sealed class Name : ExpressionNode
        {
            private readonly string name;

            public Name(string name) { this.name = name; }

            public override object Evaluate(Func<string, object> lookup) { return lookup(name); }
        }

        private sealed class Call : ExpressionNode
        {
            private readonly string name;
            private readonly List<ExpressionNode> args;

            public Call(string name, List<ExpressionNode> args) { this.name = name; this.args = args; }

            public override object Evaluate(Func<string, object> lookup)
            {
                return ExpressionContext.Context.Invoke(name, args.Select(a => a.Evaluate(lookup)).ToArray());
            }
        }

        private sealed class Parser
        {
            private readonly string text;
            private int pos;

            public Parser(string text) { this.text = text ?? string.Empty; }

            public bool AtEnd { get { return pos >= text.Length; } }

            public void SkipSpace()
            {
                while (!AtEnd && char.IsWhiteSpace(text[pos])) { pos++; }
            }

            /// <summary>
            /// Reads only names and calls of names, so literals and operators such as "Price * 2"
            /// end in a FormatException here. Telerik's expression language accepts them.
            /// </summary>
            public ExpressionNode ParseTerm()
            {
                SkipSpace();
                if (AtEnd)
                {
                    throw new FormatException("Expression ends early: " + text);
                }
                string identifier = ReadIdentifier();
                SkipSpace();
                if (!AtEnd && text[pos] == '(')
                {
                    pos++;
                    List<ExpressionNode> args = new List<ExpressionNode>();
                    while (true)
                    {
                        args.Add(ParseTerm());
                        SkipSpace();
                        if (AtEnd) { throw new FormatException("Missing ) in expression: " + text); }
                        char next = text[pos++];
                        if (next == ')') { break; }
                        if (next != ',') { throw new FormatException("Expected , or ) in expression: " + text); }
                    }
                    return new Call(identifier, args);
                }
                return new Name(identifier);
            }

            private string ReadIdentifier()
            {
                int start = pos;
                while (!AtEnd && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.')) { pos++; }
                if (pos == start)
                {
                    throw new FormatException("Unexpected '" + text[pos] + "' in expression: " + text);
                }
                return text.Substring(start, pos - start);
            }
        }
    }
}
