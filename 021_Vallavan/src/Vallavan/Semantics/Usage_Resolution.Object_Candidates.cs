/*
 * Provides helpers for usage analysis. One accepts an object symbol only when the search filter
 * accepts its id and its index node has no parse error, and the other fails with a formatted
 * message.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

namespace Vallavan.Semantics
{
    [RequireQualifiedAccess]
    public static class UsageObjectCandidateAnalysis
    {
        internal static bool isStructuralObjectCandidate(WorkspaceSymbolIndex symbols, DeclarationReferenceSearchOptions search, int osym)
        {
            ObjectSymbolIndexNode node = symbols.Object(osym);
            return search.Filter.Accept(osym) && (!node.ParseError);
        }

        /// <summary>
        /// This never returns normally, because the printf-then-fail call raises. The int return
        /// type only lets it stand where an int is expected.
        /// </summary>
        internal static int throwUnexpectedDiscriminator(DeclarationReference declRef, Unit unitVar)
        {
            return PrintfModule.PrintFormatToStringThenFail<int, int>(new PrintfFormat<int, Unit, string, int, DeclarationReference>("Unexpected discriminator: %A%P()", new object[] { declRef }, new Type[] { typeof(DeclarationReference) }));
        }
    }
}
