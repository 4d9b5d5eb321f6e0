using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.ALLexYacc
{
    /// <summary>
    /// The grammar facts needed to describe expected tokens: the
    /// identifier-token families and the surface spelling of grammar terminals.
    /// </summary>
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class ParserGrammarTables
    {
        /// <summary>
        /// Pairs of a family name and its member token names; only the members are used in building
        /// the families.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpList<Tuple<string, string[]>> identifierFamilies
        {
            get { return global::Vallavan.ALLexYacc.Generated.KeywordsByIdentifierKind; }
        }

        /// <summary>
        /// Pairs of a token name and its surface spelling; a later entry with a repeated name is
        /// ignored.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpList<Tuple<string, string>> symbolSpellings
        {
            get { return global::Vallavan.ALLexYacc.Generated.PunctuationTokens; }
        }
    }
}
