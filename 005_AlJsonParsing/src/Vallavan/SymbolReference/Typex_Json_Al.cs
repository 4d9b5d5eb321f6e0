using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference;

/// <summary>Helpers between the symbol reference JSON format and the AL syntax.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Typex_Json_Al
{
    /// <summary>The keys of the object arrays of a symbol reference document, and the object type each lists.</summary>
    internal static readonly (string key, ObjectType type)[] objectTypeKeys =
    {
        ("Tables", ObjectType.Table),
        ("TableExtensions", ObjectType.TableExtension),
        ("Pages", ObjectType.Page),
        ("PageExtensions", ObjectType.PageExtension),
        ("PageCustomizations", ObjectType.PageCustomization),
        ("Reports", ObjectType.Report),
        ("ReportExtensions", ObjectType.ReportExtension),
        ("Codeunits", ObjectType.Codeunit),
        ("XmlPorts", ObjectType.XmlPort),
        ("Queries", ObjectType.Query),
        ("ControlAddIns", ObjectType.ControlAddIn),
        ("EnumTypes", ObjectType.Enum),
        ("EnumExtensionTypes", ObjectType.EnumExtension),
        ("Profiles", ObjectType.Profile),
        ("ProfileExtensions", ObjectType.ProfileExtension),
        ("DotNetPackages", ObjectType.DotNet),
        ("Interfaces", ObjectType.Interface),
        ("PermissionSets", ObjectType.PermissionSet),
        ("PermissionSetExtensions", ObjectType.PermissionSetExtension),
        ("Entitlements", ObjectType.Entitlement),
    };

    internal static System.Collections.Generic.IEnumerable<string> ObjectTypeKeys => Array.ConvertAll(objectTypeKeys, k => k.key);

    /// <summary>The object type an object array key stands for (without regard to case); none for other keys.</summary>
    public static FSharpValueOption<ObjectType> ParseObjectType(ReadOnlySpan<char> key)
    {
        foreach (var (name, type) in objectTypeKeys)
        {
            if (key.Equals(name.AsSpan(), StringComparison.OrdinalIgnoreCase))
            {
                return FSharpValueOption<ObjectType>.NewValueSome(type);
            }
        }
        return FSharpValueOption<ObjectType>.ValueNone;
    }

    /// <summary>
    /// The position of a JSON text span as a syntax position: line and column stay 0, the start
    /// and stop indices are those of the JSON text. The label names what the span holds.
    /// </summary>
    public static Position SpanPosition(Vallavan.Basis.JsonPosition position, string label) => new Position(0, 0, position.StartIndex, position.StopIndex);

    /// <summary>The positions of an element: the one span its JSON text covers.</summary>
    public static ImmutableArray<Position> ElementPositions(Vallavan.Basis.JsonPositionedElement element) => ImmutableArray.Create(SpanPosition(element.Extent, "ELEMENT"));
}
