using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// Values of <see cref="McpSchemaValidationConfig"/>.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class McpSchemaValidationConfigModule
{
    /// <summary>
    /// Tool input is checked against each tool's input schema, so a bad argument gets the tool's
    /// error result before the tool runs; output is not checked.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static McpSchemaValidationConfig Default { get; } = new McpSchemaValidationConfig(true, false, false);
}
