using Microsoft.FSharp.Core;

namespace Vallavan.SymbolReference;

/// <summary>The kind of a method entry of a symbol reference document ("MethodKind").</summary>
public enum MethodKind
{
    Method = 0,
    /// <summary>The default kind of an events list; an ordinary method.</summary>
    Procedure = 0,
    DeclareMethod = 1,
    Trigger = 2,
    EventTrigger = 3,
    Event = 4,
    BuiltInMethod = 5,
    BuiltInOperator = 6,
    Property = 7,
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_MethodKind
{
    /// <summary>The method kind a "MethodKind" number stands for; none for a number no kind has.</summary>
    public static FSharpValueOption<MethodKind> TryFromNumber(int value) =>
        value >= (int)MethodKind.Method && value <= (int)MethodKind.Property
            ? FSharpValueOption<MethodKind>.NewValueSome((MethodKind)value)
            : FSharpValueOption<MethodKind>.ValueNone;
}
