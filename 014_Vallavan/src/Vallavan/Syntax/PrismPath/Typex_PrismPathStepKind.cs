using System;
using System.Collections.Frozen;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// Members of <see cref="PrismPathStepKind"/> (an F# type extension compiled to a static class).
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_PrismPathStepKind
{
    private static readonly FrozenDictionary<PrismPathStepKind, string> names =
        Enum.GetValues<PrismPathStepKind>().Distinct().ToFrozenDictionary(k => k, k => k == PrismPathStepKind.Lambda ? "runtime" : k.ToString().ToLowerInvariant());

    /// <summary>
    /// The URI name: the member name in lower case ("table", "procedure", "staticmethod"), but
    /// "runtime" for a runtime dispatch (Lambda). A value outside the enum gets its number.
    /// </summary>
    public static string GetName(PrismPathStepKind kind) =>
        names.TryGetValue(kind, out var name) ? name : ((int)kind).ToString(System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// The object type of an object kind (values 1..20 equal the ObjectType values); ValueNone for
    /// every other kind.
    /// </summary>
    public static FSharpValueOption<ObjectType> TryObjectType(PrismPathStepKind kind)
    {
        int value = (int)kind;
        return value >= 1 && value <= 20
            ? FSharpValueOption<ObjectType>.NewValueSome((ObjectType)value)
            : FSharpValueOption<ObjectType>.ValueNone;
    }

    /// <summary>
    /// Object kinds and DataType may start a path; every other kind is local to an object.
    /// </summary>
    public static bool IsValidInitialKind(PrismPathStepKind kind) =>
        TryObjectType(kind).IsSome || kind == PrismPathStepKind.DataType;

    /// <summary>The step kind of an addbefore/addafter/addfirst/addlast change.</summary>
    public static PrismPathStepKind OfAddPositioning(Positioning positioning) => positioning.Tag switch
    {
        Positioning.Tags.Before => PrismPathStepKind.AddBefore,
        Positioning.Tags.After => PrismPathStepKind.AddAfter,
        Positioning.Tags.First => PrismPathStepKind.AddFirst,
        _ => PrismPathStepKind.AddLast,
    };

    /// <summary>The step kind of a movebefore/moveafter/movefirst/movelast change.</summary>
    public static PrismPathStepKind OfMovePositioning(Positioning positioning) => positioning.Tag switch
    {
        Positioning.Tags.Before => PrismPathStepKind.MoveBefore,
        Positioning.Tags.After => PrismPathStepKind.MoveAfter,
        Positioning.Tags.First => PrismPathStepKind.MoveFirst,
        _ => PrismPathStepKind.MoveLast,
    };

    /// <summary>
    /// Whether a declaration of this kind opens a code scope that sits in its object itself
    /// (procedures, events, methods), so a path from it down is complete: Some true for those,
    /// Some false for the other declaration kinds (a trigger among them, which may belong to a
    /// field, control or action), and ValueNone for the kinds that name no declaration (overload
    /// indices and code nodes).
    /// </summary>
    public static FSharpValueOption<bool> TryIsScope(PrismPathStepKind kind)
    {
        switch (kind)
        {
            case PrismPathStepKind.Procedure:
            case PrismPathStepKind.Event:
            case PrismPathStepKind.Method:
            case PrismPathStepKind.StaticMethod:
            case PrismPathStepKind.InstanceMethod:
                return FSharpValueOption<bool>.NewValueSome(true);
            case PrismPathStepKind.Overload:
            case PrismPathStepKind.Instantiation:
            case PrismPathStepKind.Eval:
            case PrismPathStepKind.Throw:
            case PrismPathStepKind.Lambda:
                return FSharpValueOption<bool>.ValueNone;
            default:
                return FSharpValueOption<bool>.NewValueSome(false);
        }
    }
}
