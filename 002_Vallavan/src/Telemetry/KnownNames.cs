using Microsoft.FSharp.Collections;

namespace Telemetry;

/// <summary>
/// The tool and resource names a feedback subject may name, built once on first use.
/// </summary>
internal static class KnownNames
{
    internal static readonly FSharpSet<string> KnownToolNameSet =
        SetModule.OfList(global::Vallavan.Services.ModelContextProtocol.Tools.McpToolConstants.All);

    internal static readonly FSharpSet<string> KnownResourceNameSet =
        SetModule.OfList(global::Vallavan.Services.ModelContextProtocol.Resources.McpResourceConstants.All);
}
