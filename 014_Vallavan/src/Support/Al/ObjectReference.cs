using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Support.Al;

/// <summary>
/// Module of the object reference source file: the list of the twenty object types, in the order
/// of their values (ObjectTypeFx.Values reads it).
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ObjectReference
{
    public static ImmutableArray<ObjectType> ObjectTypes { get; } = ImmutableArray.Create(
        ObjectType.Table, ObjectType.TableExtension, ObjectType.Page, ObjectType.PageExtension, ObjectType.Report,
        ObjectType.ReportExtension, ObjectType.Codeunit, ObjectType.XmlPort, ObjectType.Query, ObjectType.ControlAddIn,
        ObjectType.Enum, ObjectType.EnumExtension, ObjectType.PageCustomization, ObjectType.Profile,
        ObjectType.ProfileExtension, ObjectType.DotNet, ObjectType.Interface, ObjectType.PermissionSet,
        ObjectType.PermissionSetExtension, ObjectType.Entitlement);
}
