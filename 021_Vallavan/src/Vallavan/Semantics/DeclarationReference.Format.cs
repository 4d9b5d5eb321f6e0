namespace Vallavan.Semantics
{
    using Vallavan.Index.Symbol;

    public abstract partial class DeclarationReference
    {
        /// <summary>
        /// Text of the reference: its identifier's name, or its kind when it has none. With
        /// qualified, an external reference is prefixed by its object's qualified name and "/".
        /// </summary>
        public string Format(WorkspaceSymbolIndex symbols, bool qualified)
        {
            if (this is ExternalReference e)
            {
                string local = e.item2.Format(symbols, false);
                if (!qualified) return local;
                var sym = TryObjectSymbol(symbols);
                string obj = sym.IsSome ? symbols.NamespaceQualifiedName(sym.Value).ToAlString(null) : e.item1.ToString();
                return obj + "/" + local;
            }
            if (TryGetIdentifier is { } id) return id.Value.Name;
            string kind = GetType().Name;
            return kind.EndsWith("DeclarationReference") ? kind[..^"DeclarationReference".Length] : kind;
        }
    }
}
