using System;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// MCP-only JSON Schema validation flags: whether tool input is validated,
/// whether tool output is validated, and whether an output validation
/// failure throws.
/// </summary>
[method: DynamicDependency(
    DynamicallyAccessedMemberTypes.PublicFields
    | DynamicallyAccessedMemberTypes.NonPublicFields
    | DynamicallyAccessedMemberTypes.PublicProperties
    | DynamicallyAccessedMemberTypes.NonPublicProperties,
    typeof(McpSchemaValidationConfig))]
public sealed record McpSchemaValidationConfig(
    bool InputEnabled,
    bool OutputEnabled,
    bool OutputThrows) : IComparable<McpSchemaValidationConfig>, IComparable
{
    /// <summary>
    /// Orders by InputEnabled, then OutputEnabled, then OutputThrows, with false before true; any
    /// instance sorts after null.
    /// </summary>
    public int CompareTo(McpSchemaValidationConfig? other) {
        if (other is null) {
            return 1;
        }

        var result = InputEnabled.CompareTo(other.InputEnabled);

        if (result != 0) {
            return result;
        }

        result = OutputEnabled.CompareTo(other.OutputEnabled);

        return result != 0 ? result : OutputThrows.CompareTo(other.OutputThrows);
    }

    /// <summary>
    /// A non-null argument of another type throws InvalidCastException rather than being ordered.
    /// </summary>
    public int CompareTo(object? obj) => CompareTo((McpSchemaValidationConfig?)obj);
}
