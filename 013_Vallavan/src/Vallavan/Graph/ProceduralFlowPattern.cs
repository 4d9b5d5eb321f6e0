/*
 * Succeeds with Some(unit) for application-area node labels and returns null, F#'s None, for every
 * other label.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

public static class ProceduralFlowPattern
{
    public static FSharpOption<Unit> TryMatchProceduralFlow(NodeLabel label)
    {
        if (NodeKind.Of(label).IsAlApplicationAreaNode)
            return FSharpOption<Unit>.Some(null);
        return null;
    }
}
