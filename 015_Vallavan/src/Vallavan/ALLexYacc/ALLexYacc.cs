using System;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.ALLexYacc
{
    public static partial class ALLexYacc
    {
        /// <summary>
        /// The name of a token tag as the expected-token lists use it (the case name without its T_
        /// prefix); none for the error and end-of-input tags.
        /// </summary>
        internal static FSharpOption<string> tokenName(int tag)
        {
            if (tag < 0 || tag > 215)
            {
                return null;
            }
            var name = Syntax.Parser.token_to_string(new Syntax.Parser.token(tag));
            return FSharpOption<string>.Some(name.StartsWith("T_", StringComparison.Ordinal) ? name.Substring(2) : name);
        }

        /// <summary>The text up to the first line break.</summary>
        internal static string firstLineOf(string text)
        {
            int end = text.IndexOfAny(new[] { '\r', '\n' });
            return end < 0 ? text : text.Substring(0, end);
        }

        public partial class LexYaccParseError
        {
            ALParser.Common.ParseDiagnostic ALParser.Common.IParseError.Diagnostic() => Diagnostic;

            string ALParser.Common.IParseError.ShortMessage() => Message;

            /// <summary>The text of the token the parser stopped at, if any.</summary>
            string ALParser.Common.IParseError.Fragment() => Token == null ? "" : Token.Value;

            int ALParser.Common.IParseError.Position() => ErrorRelativeOffset;

            FSharpOption<Exception> ALParser.Common.IParseError.Exception() => Exception;

            void ALParser.Common.IParseError.Write(ILogWriter writer)
            {
                writer.Text(Message);
                writer.Newline();
                writer.Var("ErrorRelativeOffset", ErrorRelativeOffset);
                writer.Newline();
                writer.Text(DiagnosticMessage);
                writer.Newline();
            }
        }
    }
}
