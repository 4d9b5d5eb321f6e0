using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference;

/// <summary>The kind of a change of a page extension or customization ("ChangeKind").</summary>
public enum ChangeKind
{
    AddFirst = 0,
    AddLast = 1,
    AddBefore = 2,
    AddAfter = 3,
    Modify = 4,
    MoveFirst = 5,
    MoveLast = 6,
    MoveBefore = 7,
    MoveAfter = 8,
}

/// <summary>What a change does, whatever its placement.</summary>
public enum ChangeMetakind
{
    Add = 0,
    Modify = 1,
    Move = 2,
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_ChangeKind
{
    /// <summary>The change kind a "ChangeKind" number stands for.</summary>
    public static ChangeKind FromNumber(int value) =>
        value >= (int)ChangeKind.AddFirst && value <= (int)ChangeKind.MoveAfter
            ? (ChangeKind)value
            : throw new ArgumentOutOfRangeException(nameof(value), value, "Unknown change kind.");

    /// <summary>Where an add or a move puts its subjects; none for a modify.</summary>
    public static FSharpOption<Positioning> PositioningOf(ChangeKind kind) => kind switch
    {
        ChangeKind.AddFirst or ChangeKind.MoveFirst => FSharpOption<Positioning>.Some(Positioning.First),
        ChangeKind.AddLast or ChangeKind.MoveLast => FSharpOption<Positioning>.Some(Positioning.Last),
        ChangeKind.AddBefore or ChangeKind.MoveBefore => FSharpOption<Positioning>.Some(Positioning.Before),
        ChangeKind.AddAfter or ChangeKind.MoveAfter => FSharpOption<Positioning>.Some(Positioning.After),
        _ => FSharpOption<Positioning>.None,
    };

    /// <summary>Whether the change adds, modifies or moves.</summary>
    public static ChangeMetakind MetakindOf(ChangeKind kind) => kind switch
    {
        ChangeKind.Modify => ChangeMetakind.Modify,
        ChangeKind.MoveFirst or ChangeKind.MoveLast or ChangeKind.MoveBefore or ChangeKind.MoveAfter => ChangeMetakind.Move,
        _ => ChangeMetakind.Add,
    };
}
