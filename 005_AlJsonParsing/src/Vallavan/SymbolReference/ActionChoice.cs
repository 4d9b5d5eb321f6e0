using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference;

/// <summary>One entry of a symbol document's actions array: an action area or an action.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ActionChoice
{
    public static class Tags
    {
        public const int Area = 0;
        public const int Action = 1;
    }

    internal ActionChoice(int tag) { Tag = tag; }

    public int Tag { get; }

    public static ActionChoice NewArea(PageActionArea item) => new Area(item);
    public static ActionChoice NewAction(PageAction item) => new Action(item);

    [Serializable]
    public sealed class Area : ActionChoice
    {
        internal Area(PageActionArea item) : base(Tags.Area) { this.item = item; }
        internal readonly PageActionArea item;
        public PageActionArea Item => item;
    }

    [Serializable]
    public sealed class Action : ActionChoice
    {
        internal Action(PageAction item) : base(Tags.Action) { this.item = item; }
        internal readonly PageAction item;
        public PageAction Item => item;
    }

    /// <summary>
    /// The siblings as one choice: areas chained into one area tree, actions into one action
    /// tree, in order; none for no siblings. Areas and actions side by side do not merge.
    /// </summary>
    public static FSharpValueOption<ActionChoice> Merge(IEnumerable<ActionChoice> choices)
    {
        var list = choices.ToList();
        if (list.Count == 0)
            return FSharpValueOption<ActionChoice>.ValueNone;
        if (list.All(c => c is Area))
            return FSharpValueOption<ActionChoice>.NewValueSome(NewArea(
                Extensions.Chain(list.Select(c => ((Area)c).item), PageActionArea.PageActionAreaEmpty, (a, b) => PageActionArea.NewPageActionAreaSequence((a, b)))));
        if (list.All(c => c is Action))
            return FSharpValueOption<ActionChoice>.NewValueSome(NewAction(
                Extensions.Chain(list.Select(c => ((Action)c).item), PageAction.PageActionEmpty, (a, b) => PageAction.NewPageActionSequence((a, b)))));
        throw new Exception("Unexpected mix of action areas and actions.");
    }
}

/// <summary>The kind of an entry of a symbol document's actions array ("Kind").</summary>
public enum ActionKind
{
    Area = 0,
    Group = 1,
    Action = 2,
    Separator = 3,
    Ref = 4,
    Custom = 5,
    System = 6,
    FileUpload = 7,
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_ActionKind
{
    /// <summary>The action kind a "Kind" number stands for; none for a number no kind has.</summary>
    public static FSharpValueOption<ActionKind> TryFromNumber(int value) =>
        value >= (int)ActionKind.Area && value <= (int)ActionKind.FileUpload
            ? FSharpValueOption<ActionKind>.NewValueSome((ActionKind)value)
            : FSharpValueOption<ActionKind>.ValueNone;
}
