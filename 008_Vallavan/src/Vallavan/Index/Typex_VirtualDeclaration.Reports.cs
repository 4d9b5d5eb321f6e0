using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index;

/// <summary>
/// The identifiers of virtual declarations as the reports name a trigger-event usage: the event's
/// virtual identifier, placed after the field it is raised for when there is one.
/// </summary>
public static partial class Typex_VirtualDeclaration
{
    public static Identifier VirtualDatabaseEventId(DatabaseTriggerEvent triggerEvent, FSharpOption<Identifier> field) =>
        VirtualDeclarations.virtualizeId(VirtualDeclarationKind.NewForDatabaseTriggerEvent(triggerEvent), ToValueOption(field));

    public static Identifier VirtualPageEventId(PageTriggerEvent triggerEvent, FSharpOption<Identifier> field) =>
        VirtualDeclarations.virtualizeId(VirtualDeclarationKind.NewForPageTriggerEvent(triggerEvent), ToValueOption(field));

    private static FSharpValueOption<Identifier> ToValueOption(FSharpOption<Identifier> field) =>
        field is null ? FSharpValueOption<Identifier>.ValueNone : FSharpValueOption<Identifier>.NewValueSome(field.Value);
}

public static partial class Typex_VirtualDeclaration
{
    /// <summary>A system field has no written name: its identifier is the virtual one of its kind.</summary>
    public static Identifier VirtualId(SystemField systemField) =>
        VirtualDeclarations.virtualizeId(VirtualDeclarationKind.NewForSystemField(systemField.Kind), FSharpValueOption<Identifier>.ValueNone);
}
