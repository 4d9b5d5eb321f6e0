/*
 * Turns a CodeGraph availability state into the status text that MCP data reports when it needs
 * the graph. The not-started wording is also exposed as a constant so the same text can be reused
 * directly.
 */
namespace Vallavan.Services.ModelContextProtocol.Resources;

using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// A shared message for all MCP data that requires the CodeGraph to be available.
/// </summary>
public static class CodeGraphStatusMessage {
    /// <summary>
    /// An interpolated string with no placeholders is still a compile-time constant, so it can be
    /// used wherever a const is required. ofAvailability returns it for the not-started case.
    /// </summary>
    public const string NotStarted = $"The CodeGraph has not been started in this host, and no MCP call starts it: the Prism app builds it when a workspace opens with 'Build code graph automatically' on, or when its user builds it. Skip graph-dependent tools, or ask the user to build it.";

    /// <summary>
    /// Arms are tried in order: Loading first, then any value whose IsNotStarted is true, then
    /// Failed. Anything left over gets the ready text.
    /// </summary>
    public static string ofAvailability(CodeGraphAvailability availability) =>
        availability switch {
            CodeGraphAvailability.Loading loading => $"The CodeGraph is currently being built ({loading.message}). Graph-dependent tools are temporarily unavailable — please retry in a few seconds.",
            { IsNotStarted: true } => NotStarted,
            CodeGraphAvailability.Failed failed => $"The CodeGraph build failed. Call 'reload_workspace' to retry the build. Error: {failed.error}",
            _ => "The CodeGraph is ready for queries.",
        };
}
