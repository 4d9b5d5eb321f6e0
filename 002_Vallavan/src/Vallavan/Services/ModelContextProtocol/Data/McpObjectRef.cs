using System.ComponentModel;
using System.Text.Json.Serialization;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// Identifies a single AL object: name + kind + owning module id. Used as the <c>object</c> input on tools that address
/// a specific AL object (<c>object_to_source</c>, <c>search_object_outline</c>, <c>find_extensions</c>, <c>find_object_dependencies</c>).
/// </summary>
[Description("Identifies a single AL object by name, kind, and owning module. Used as the 'object' field in tools that address a specific AL object (object_to_source, search_object_outline, find_extensions, find_object_dependencies).")]
public sealed record McpObjectRef(
    [property: Description("Name of the AL object.")]
    [property: JsonPropertyName("objectName")]
    [property: JsonPropertyOrder(0)]
    string ObjectName,
    [property: Description("Kind of the AL object.")]
    [property: JsonPropertyName("objectKind")]
    [property: JsonPropertyOrder(1)]
    McpObjectKind ObjectKind,
    [property: Description("Identifier of the module that contains the AL object.")]
    [property: JsonPropertyName("moduleId")]
    [property: JsonPropertyOrder(2)]
    Guid ModuleId) : IComparable<McpObjectRef>, IComparable {

    /// <summary>
    /// Ordering is name, then kind, then module, matching the property order, so sorted lists group
    /// same-named objects together.
    /// </summary>
    public int CompareTo(McpObjectRef? obj) {
        if (obj is null)
            return 1;
        // Ordinal comparison makes "Customer" sort before "customer" and keeps the order
        // independent of culture.
        var byName = string.CompareOrdinal(ObjectName, obj.ObjectName);
        if (byName != 0)
            return byName;
        // Kinds compare by numeric enum value, not by label.
        var byKind = Comparer<McpObjectKind>.Default.Compare(ObjectKind, obj.ObjectKind);
        if (byKind != 0)
            return byKind;
        return ModuleId.CompareTo(obj.ModuleId);
    }

    /// <summary>
    /// A non-null argument of another type throws InvalidCastException; null sorts first.
    /// </summary>
    public int CompareTo(object? obj) => CompareTo((McpObjectRef?)obj);

    // The names the validation and the object address read, and the structural forms they call.
    internal string alObjectName => ObjectName;
    internal McpObjectKind alObjectKind => ObjectKind;
    internal Guid alModuleId => ModuleId;
    public int CompareTo(object? obj, System.Collections.IComparer comp) => CompareTo((McpObjectRef?)obj);
    public bool Equals(object? obj, System.Collections.IEqualityComparer comp) => Equals(obj as McpObjectRef);
    public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();
}
