using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference;

/// <summary>One entry of a symbol document's controls array: a page area or a control.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ControlChoice
{
    public static class Tags
    {
        public const int Area = 0;
        public const int Control = 1;
    }

    internal ControlChoice(int tag) { Tag = tag; }

    public int Tag { get; }

    public static ControlChoice NewArea(PageControlArea item) => new Area(item);
    public static ControlChoice NewControl(PageControl item) => new Control(item);

    [Serializable]
    public sealed class Area : ControlChoice
    {
        internal Area(PageControlArea item) : base(Tags.Area) { this.item = item; }
        internal readonly PageControlArea item;
        public PageControlArea Item => item;
    }

    [Serializable]
    public sealed class Control : ControlChoice
    {
        internal Control(PageControl item) : base(Tags.Control) { this.item = item; }
        internal readonly PageControl item;
        public PageControl Item => item;
    }

    /// <summary>
    /// The siblings as one choice: areas chained into one area tree, controls into one control
    /// tree, in order; none for no siblings. Areas and controls side by side do not merge.
    /// </summary>
    public static FSharpValueOption<ControlChoice> Merge(IEnumerable<ControlChoice> choices)
    {
        var list = choices.ToList();
        if (list.Count == 0)
            return FSharpValueOption<ControlChoice>.ValueNone;
        if (list.All(c => c is Area))
            return FSharpValueOption<ControlChoice>.NewValueSome(NewArea(
                Extensions.Chain(list.Select(c => ((Area)c).item), PageControlArea.PageControlAreaEmpty, (a, b) => PageControlArea.NewPageControlAreaSequence((a, b)))));
        if (list.All(c => c is Control))
            return FSharpValueOption<ControlChoice>.NewValueSome(NewControl(
                Extensions.Chain(list.Select(c => ((Control)c).item), PageControl.PageControlEmpty, (a, b) => PageControl.NewPageControlSequence((a, b)))));
        throw new Exception("Unexpected mix of control areas and controls.");
    }
}
