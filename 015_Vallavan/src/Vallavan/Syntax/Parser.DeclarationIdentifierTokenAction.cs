using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        /// <summary>
        /// The reduction of "DeclarationIdentifier: T_X" for the first 42 keywords of the
        /// DeclarationIdentifier family (T_ID to T_PROPERTYTYPE_OPTIONVALUES, productions 655 to 696),
        /// whose one-class-per-keyword actions are not in the sources; it does what its neighbours do:
        /// the keyword's text as an Identifier at the token's position.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeclarationIdentifierTokenAction : FSharpFunc<IParseState, object>
        {
            internal readonly string tokenName;

            internal DeclarationIdentifierTokenAction(string tokenName)
            {
                this.tokenName = tokenName;
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, tokenName, parseState));
            }
        }

        internal sealed partial class LookupTokenHandler
        {
            /// <summary>"BooleanPropertyIdentifier: T_LOOKUP", built like the T_PROPERTYTYPE_BOOLEAN rule before it.</summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LOOKUP", parseState));
            }

            internal static readonly LookupTokenHandler Instance = new LookupTokenHandler();
        }
    }
}
