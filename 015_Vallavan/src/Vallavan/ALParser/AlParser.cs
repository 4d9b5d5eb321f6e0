using System;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.ALLexYacc;
using Vallavan.ALParser.Common;
using Vallavan.Syntax;

namespace Vallavan.ALParser
{
    /// <summary>
    /// The entry of the AL parser: lexes and parses a source file (or a property value or an expression
    /// taken from a symbol file) with the tables of Vallavan.Syntax.Parser.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class AlParser
    {
        /// <summary>
        /// Parses a source file into its objects, namespace, usings and the compiler directives and
        /// skipped code the lexer met; a syntax error gives Failure with a diagnostic at the failing token.
        /// </summary>
        public static ParseResult Parse(string source, FSharpOption<string> fileName, FSharpOption<int> version, ParserHelper.AlParseState state)
        {
            LexBuffer<char> lexbuf = Start(source, state);
            try
            {
                var unit = (ParserHelper.ParseResultContainer.CompilationUnit)ALLexYacc.ALLexYacc.start(lexbuf);
                return ParseResult.NewSuccess(new ParsedCompilationUnit(unit.Item3, unit.Item1, unit.Item2, state.CompilerDirectives, state.SkippedCode));
            }
            catch (ParserHelper.ParseException<Parser.token> e)
            {
                ParseDiagnostic diagnostic = ALLexYacc.ALLexYacc.syntaxDiagnostic(lexbuf, e);
                return ParseResult.NewFailure(Error(lexbuf, diagnostic.Summary, diagnostic, null));
            }
            catch (FormatException e)
            {
                // The lexer met text that starts no token.
                string text = ALLexYacc.ALLexYacc.firstLineOf(LexBuffer<char>.LexemeString(lexbuf));
                var diagnostic = new ParseDiagnostic(lexbuf.StartPos.pos_cnum, text,
                    LazyExtensions.CreateFromValue(FSharpList<ExpectedItem>.Empty), e.Message);
                return ParseResult.NewFailure(Error(lexbuf, e.Message, diagnostic, e));
            }
        }

        /// <summary>
        /// Parses the value of a property (as it stands in a symbol file) whose value text begins at
        /// valueOffset there; positions count from that offset.
        /// </summary>
        public static Property ParseProperty(Identifier id, string value, int valueOffset)
        {
            string prefix = id.Name + " = ";
            var result = Fragment(prefix + value, valueOffset - prefix.Length);
            return ((ParserHelper.ParseResultContainer.Property)result).Item;
        }

        /// <summary>Parses an expression whose text begins at startIndex in its document; positions count from there.</summary>
        public static Expression ParseExpression(string exp, int startIndex)
        {
            var result = Fragment(exp, startIndex);
            return ((ParserHelper.ParseResultContainer.Expression)result).Item;
        }

        private static ParserHelper.ParseResultContainer Fragment(string text, int offset)
        {
            var state = new ParserHelper.AlParseState(0, SetModule.Empty<PreprocessorSymbol>());
            LexBuffer<char> lexbuf = Start(text, state);
            // Relative positions count from compilationUnitOffset: a negative one moves them to the
            // fragment's place in its document.
            state.compilationUnitOffset = -offset;
            return ALLexYacc.ALLexYacc.start(lexbuf);
        }

        private static LexBuffer<char> Start(string source, ParserHelper.AlParseState state)
        {
            LexBuffer<char> lexbuf = LexBuffer<char>.FromString(source);
            state.fullSourceText = source;
            lexbuf.BufferLocalStore["AlParseState"] = state;
            ParserHelper.CurrentAlParseState.alParseState = state;
            ParserHelper.CurrentAlParseState.lexBuffer = lexbuf;
            ParserHelper.CurrentAlParseState.source = source;
            return lexbuf;
        }

        private static ALLexYacc.ALLexYacc.LexYaccParseError Error(LexBuffer<char> lexbuf, string message,
            ParseDiagnostic diagnostic, Exception exception) =>
            new ALLexYacc.ALLexYacc.LexYaccParseError
            {
                Token = FSharpOption<string>.Some(LexBuffer<char>.LexemeString(lexbuf)),
                Message = message,
                Exception = exception == null ? null : FSharpOption<Exception>.Some(exception),
                ErrorRelativeOffset = lexbuf.StartPos.pos_cnum,
                DiagnosticMessage = message,
                Diagnostic = diagnostic,
            };
    }
}
