using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

namespace Vallavan.Semantics;

public abstract partial class Link
{
    /// <summary>
    /// Where an external reference link points: its object at its local key, labelled with its
    /// group. Links without an object or a local key have no navigation key.
    /// </summary>
    public FSharpValueOption<NavigationKey> NavigationKey(WorkspaceSymbolIndex symbols) =>
        this is ExternalReferenceLink e && LocalKey.IsSome
            ? FSharpValueOption<NavigationKey>.NewValueSome(new NavigationKey(e.item.Object, LocalKey.Value, FSharpOption<string>.Some(Group)))
            : FSharpValueOption<NavigationKey>.ValueNone;
}
