namespace Vallavan.Semantics
{
    using Vallavan.Index.Symbol;

    /// <summary>DeclarationReference functions used with links (written for the usages dump).</summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Typex_DeclarationReference_Link
    {
        /// <summary>
        /// The reference as a usage site names it: an external reference whose object the index
        /// knows stays qualified; any other reference is already the declaration itself.
        /// </summary>
        public static DeclarationReference ToUsageSiteReference(DeclarationReference declRef, WorkspaceSymbolIndex symbols) =>
            declRef is DeclarationReference.ExternalReference && declRef.TryObjectSymbol(symbols).IsNone ? declRef.Localize : declRef;
    }
}
