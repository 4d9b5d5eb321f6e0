/*
 * Runs the generated parser over a lexer buffer and turns syntax errors into diagnostics. start
 * calls the parser tables' interpreter with Tokenizer, which supplies tokens from Lexer.tokenize.
 * It then resets the shared ParserHelper.CurrentAlParseState fields, whether the parse succeeds or
 * throws. syntaxDiagnostic records the offset and the text found, and defers the expected items.
 * ExpectedItemsProvider maps the state's shift-token tags to names through tokenName and passes
 * them to ExpectedTokens.describe only when the lazy value is forced. The Parser singleton is
 * created by ParserInitializer's static constructor, which Parser's own static constructor
 * triggers.
 */
using System;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using FSharp.Text.Lexing;

namespace Vallavan.ALLexYacc
{
    using Token = Syntax.Parser.token;

    [RequireQualifiedAccess]
    public static partial class ALLexYacc
    {
        [global::System.Serializable]
        public partial class LexYaccParseError : ALParser.Common.IParseError
        {
            internal FSharpOption<string> Token;

            internal string Message;

            internal FSharpOption<System.Exception> Exception;

            internal int ErrorRelativeOffset;

            internal string DiagnosticMessage;

            internal ALParser.Common.ParseDiagnostic Diagnostic;

            /// <summary>
            /// Writes the stored fields one per line, indented, after a leading blank line;
            /// DiagnosticMessage is prefixed with a line break so that it starts on its own line.
            /// </summary>
            string ALParser.Common.IParseError.LongMessage(string message)
            {
                StringBuilder _Text = new StringBuilder();
                _Text.AppendLine("");
                ALLexYacc.AppendField(_Text, "DiagnosticMessage", "\r\n" + DiagnosticMessage);
                ALLexYacc.AppendField(_Text, "ErrorRelativeOffset", ErrorRelativeOffset);
                ALLexYacc.AppendField(_Text, "Token", Token);
                ALLexYacc.AppendField(_Text, "Exception", Exception);
                return _Text.ToString();
            }
        }

        internal static ALParser.Common.ParseDiagnostic syntaxDiagnostic(LexBuffer<char> lexbuf, ParserHelper.ParseException<Token> e)
        {
            string firstLine = ALLexYacc.firstLineOf(LexBuffer<char>.LexemeString(lexbuf));
            // An empty first line of the current lexeme is reported as "end of source"; any other
            // text is quoted.
            string found = ((firstLine != null && firstLine.Length == 0) ? "end of source" : ("'" + firstLine + "'"));
            FSharpList<int> shiftTokens = e.ctxt.ShiftTokens;
            Position start = lexbuf.StartPos;
            // The expected items are wrapped in a lazy value, so the shift tokens are described
            // only when a caller forces it.
            return new ALParser.Common.ParseDiagnostic(start.pos_cnum, firstLine, LazyExtensions.Create<FSharpList<ALParser.Common.ExpectedItem>>(new ExpectedItemsProvider(shiftTokens)), "Syntax error: unexpected " + found);
        }

        internal static ParserHelper.ParseResultContainer start(LexBuffer<char> lexbuf)
        {
            ParserHelper.ParseResultContainer result;
            // The finally block clears the shared parse state even when Interpret throws, so no
            // stale parse state, buffer or source stays referenced for the next parse.
            try
            {
                result = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ParserHelper.ParseResultContainer>(Vallavan.Syntax.Parser.tables.Interpret<char>(Tokenizer.Shared, lexbuf, 0, 0));
            }
            finally
            {
                ParserHelper.CurrentAlParseState.parseState = null;
                ParserHelper.CurrentAlParseState.alParseState = null;
                ParserHelper.CurrentAlParseState.lexBuffer = null;
                ParserHelper.CurrentAlParseState.source = null;
            }
            return result;
        }

        internal static void AppendField<T>(StringBuilder sb, string field, T value)
        {
            // Fields with a null name are skipped; values pass through ToStringOrEmpty before they
            // are written.
            if (!string.Equals(field, null))
                sb.Append("  " + field + " = ").AppendLine(Basis.Typex_Object.ToStringOrEmpty(value));
        }

        internal static Vallavan.Syntax.Position PositionAt(string source, int offset, Unit unit)
        {
            Vallavan.Syntax.Position pos = new Vallavan.Syntax.Position(0, 0, 0, 0);
            // Line and column come from a zero position. The range runs from offset to offset plus
            // the source length minus one, so source "abc" at offset 10 spans 10 to 12.
            return new Vallavan.Syntax.Position(pos.Line, pos.Column, offset, offset + source.Length - 1);
        }

        [global::System.Serializable]
        [Sealed]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public sealed class Parser
        {
            internal static ALLexYacc.Parser instance;

            internal static int initialized;

            public static ALLexYacc.Parser Instance
            {
                get
                {
                    // A value below 1 means ParserInitializer has not finished, as when Instance
                    // is read during that initialization. In that case FailStaticInit is raised
                    // instead of returning null.
                    if (Volatile.Read(ref Parser.initialized) < 1)
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                    return instance;
                }
            }

            static Parser()
            {
                // Writing and reading the trigger field forces ParserInitializer's static
                // constructor to run, and that constructor creates the instance.
                ParserRuntime.ParserInitializer.InitTrigger = 0;
                _ = ParserRuntime.ParserInitializer.InitTrigger;
            }
        }

        internal sealed class ExpectedItemsProvider : FSharpFunc<Unit, FSharpList<ALParser.Common.ExpectedItem>>
        {
            public FSharpList<int> shiftTokens;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpectedItemsProvider(FSharpList<int> shiftTokens)
            {
                this.shiftTokens = shiftTokens;
            }

            public override FSharpList<ALParser.Common.ExpectedItem> Invoke(Unit _unit)
            {
                // Choose drops every tag for which tokenName returns None, so only named tokens
                // reach describe.
                return ExpectedTokens.describe(ListModule.Choose<int, string>(ALLexYacc.TokenNameLookup.Shared, shiftTokens));
            }
        }

        internal sealed class TokenNameLookup : FSharpFunc<int, FSharpOption<string>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TokenNameLookup()
            {
            }

            public override FSharpOption<string> Invoke(int tag)
            {
                return ALLexYacc.tokenName(tag);
            }

            internal static readonly TokenNameLookup Shared = new TokenNameLookup();
        }

        internal sealed class Tokenizer : FSharpFunc<LexBuffer<char>, Token>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Tokenizer()
            {
            }

            public override Token Invoke(LexBuffer<char> lexbuf)
            {
                return Lexer.tokenize(lexbuf);
            }

            internal static readonly Tokenizer Shared = new Tokenizer();
        }

    }
}

namespace ParserRuntime
{
    internal static class ParserInitializer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int InitTrigger;

        static ParserInitializer()
        {
            Vallavan.ALLexYacc.ALLexYacc.Parser.instance = new Vallavan.ALLexYacc.ALLexYacc.Parser();
            // The volatile write publishes initialized only after the instance is stored, and it
            // pairs with the volatile read in Instance.
            Volatile.Write(ref Vallavan.ALLexYacc.ALLexYacc.Parser.initialized, 1);
        }
    }
}
