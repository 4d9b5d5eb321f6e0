using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class PaletteMemberIndex
{
    /// <summary>
    /// Every member of every object of the index that the palette lists (<see cref="memberKinds"/>), each
    /// with its kind, its Prism Path, its declaration's local key, its flags and whether its usages are checked.
    /// </summary>
    public static PaletteMember[] build(WorkspaceSymbolIndex symbols)
    {
        var search = new ObjectIndexSymbolSearch(matchAll, memberKinds, symbols);
        // An object that implements an interface can be called through it, so its global procedures are reachable.
        var implementsInterface = FSharpFunc<ObjectSymbolIndexNode, bool>.FromConverter(node => symbols.ImplementedBy(node.Symbol).Any());
        var members = new List<PaletteMember>();
        foreach (var node in symbols.ObjectNodes)
        {
            foreach (var (item, path) in SymbolSearch.searchObject(node, search))
            {
                if (item.TrySymbolKind is not { IsSome: true } kind || item.Identifier is not { IsSome: true } identifier) continue;
                int start = identifier.Item.Position.StartIndex;
                var localKey = node.TryDeclarationRangeByLocalKey(start).IsSome ? FSharpValueOption<int>.NewValueSome(start) : FSharpValueOption<int>.ValueNone;
                members.Add(new PaletteMember(identifier.Item.Name, describe(kind.Item, item), node, path, 0, localKey,
                    PaletteFlags.ofMember(item), checksUsages(implementsInterface, kind.Item, node, item)));
            }
        }
        return [.. members];
    }
}
