using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference;

/// <summary>Chaining the changes read from a symbol document's arrays into one change tree.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex
{
    /// <summary>The control changes in order as one tree; empty for none.</summary>
    public static ControlChange chainCls(this IEnumerable<ControlChange> changes) =>
        Extensions.Chain(changes, ControlChange.ControlChangeEmpty, (a, b) => ControlChange.NewControlChangeSequence((a, b)));

    /// <summary>The action changes in order as one tree; empty for none.</summary>
    public static ActionChange chainCls(this IEnumerable<ActionChange> changes) =>
        Extensions.Chain(changes, ActionChange.ActionChangeEmpty, (a, b) => ActionChange.NewActionChangeSequence((a, b)));

    /// <summary>The view changes in order as one tree; empty for none.</summary>
    public static ViewChange chainCls(this IEnumerable<ViewChange> changes) =>
        Extensions.Chain(changes, ViewChange.ViewChangeEmpty, (a, b) => ViewChange.NewViewChangeSequence((a, b)));
}
