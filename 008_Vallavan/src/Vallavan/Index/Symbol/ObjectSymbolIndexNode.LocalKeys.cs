using System.Linq;
using Microsoft.FSharp.Collections;

namespace Vallavan.Index.Symbol;

public sealed partial class ObjectSymbolIndexNode
{
    /// <summary>
    /// The local keys of the declarations whose range (start to stop, inclusive) contains the
    /// position, innermost (shortest range) first.
    /// </summary>
    public FSharpList<int> DeclarationLocalKeysContaining(int position) =>
        ListModule.OfSeq(
            from entry in this.data.declarationSymbolIds
            where entry.Value >= 0 && entry.Value < this.data.declarationRanges.Length
            let range = this.data.declarationRanges[entry.Value]
            where range.Item1 <= position && position <= range.Item2
            orderby range.Item2 - range.Item1, entry.Key
            select entry.Key);
}
