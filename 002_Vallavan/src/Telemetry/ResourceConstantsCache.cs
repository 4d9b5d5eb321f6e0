/*
 * Finds McpResourceConstants in this assembly by reflection. It caches that type's public const
 * string fields, their values, their count and an F# list of those values, all set once by the
 * static constructor. McpResourceConstants republishes these fields as static properties, so the
 * reflection runs when McpResourceConstants first reads one of them.
 */
using System;
using System.Reflection;
using Microsoft.FSharp.Collections;

namespace Telemetry;

internal static class ResourceConstantsCache
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<string> ConstantValuesList;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Type ResourceConstantsType;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FieldInfo[] ConstantFields;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly string[] ConstantValues;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly int ConstantCount;

    static ResourceConstantsCache()
    {
        // The type is looked up by its full name as a string, so renaming or moving
        // McpResourceConstants breaks this lookup at run time rather than at compile time.
        ResourceConstantsType
            = typeof(ResourceConstantsCache)
                .Assembly
                .GetType("Vallavan.Services.ModelContextProtocol.Resources.McpResourceConstants");
        // IsLiteral admits only const fields, so static readonly strings are left out; constants
        // of the nested Uris class belong to another type and are not returned here.
        ConstantFields
            = Array.FindAll(
                ResourceConstantsType.GetFields(BindingFlags.Static | BindingFlags.Public),
                f => f.IsLiteral && f.FieldType == typeof(string));
        ConstantCount = ConstantFields.Length;
        // With no matching fields the shared empty array is used and the loop below does nothing.
        ConstantValues
            = ConstantCount == 0
            ? Array.Empty<string>()
            : new string[ConstantCount];
        for (var i = 0; i < ConstantFields.Length; i++)
            ConstantValues[i] = (string)(ConstantFields[i].GetValue(null));
        ConstantValuesList = ArrayModule.ToList(ConstantValues);
    }
}
