using Microsoft.FSharp.Core;

namespace Vallavan.SymbolReference;

/// <summary>The kind of an entry of a symbol document's controls array ("Kind").</summary>
public enum ControlKind
{
    Area = 0,
    Group = 1,
    CueGroup = 2,
    Repeater = 3,
    Fixed = 4,
    Grid = 5,
    Part = 6,
    SystemPart = 7,
    Field = 8,
    Label = 9,
    UserControl = 10,
    ChartPart = 11,
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_ControlKind
{
    /// <summary>The control kind a "Kind" number stands for; none for a number no kind has.</summary>
    public static FSharpValueOption<ControlKind> TryFromNumber(int value) =>
        value >= (int)ControlKind.Area && value <= (int)ControlKind.ChartPart
            ? FSharpValueOption<ControlKind>.NewValueSome((ControlKind)value)
            : FSharpValueOption<ControlKind>.ValueNone;
}
