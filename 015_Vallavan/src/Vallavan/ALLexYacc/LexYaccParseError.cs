using Microsoft.FSharp.Core;

namespace Vallavan.ALLexYacc
{
    public static partial class ALLexYacc
    {
        /// <summary>The name of a token tag without its T_ prefix ("LCURLY", "ID"); None for a tag outside the tokens.</summary>
        internal static FSharpOption<string> tokenName(int tag)
        {
            if (tag < 0 || tag > 215) return null;
            string name = Vallavan.Syntax.Parser.token_to_string(new Vallavan.Syntax.Parser.token(tag));
            return FSharpOption<string>.Some(name.StartsWith("T_") ? name.Substring(2) : name);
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

            string ALParser.Common.IParseError.Fragment() => Token == null ? "" : Token.Value;

            int ALParser.Common.IParseError.Position() => ErrorRelativeOffset;

            FSharpOption<System.Exception> ALParser.Common.IParseError.Exception() => Exception;

            void ALParser.Common.IParseError.Write(Basis.ILogWriter writer) =>
                writer.Text(((ALParser.Common.IParseError)this).LongMessage(Message));
        }
    }
}
