using Microsoft.FSharp.Collections;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Index.Symbol;

public static partial class SymbolSearch
{
    /// <summary>A path of one step: the kind with the symbol's name (the object step is put in front later).</summary>
    internal static PrismPath SingleStepPath(PrismPathStepKind kind, string name) =>
        new PrismPath(FSharpList<PrismPathStep>.Cons(new PrismPathStep(kind, PrismPathStepValue.NewName(name)), FSharpList<PrismPathStep>.Empty));
}
