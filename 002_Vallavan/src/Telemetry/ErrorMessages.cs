/*
 * Fixed English error texts for missing files and objects, invalid input, an unavailable or
 * loading graph, and unlicensed capabilities. Each is static readonly rather than const, so other
 * assemblies read the current text at run time and do not keep a copy fixed when they were
 * compiled.
 */
namespace Telemetry;

internal static class ErrorMessages
{
    internal static readonly string UnspecifiedError = "An unspecified or unexpected error occurred.";
    internal static readonly string SourceFileNotFound = "The referenced source file could not be found.";
    internal static readonly string InvalidPath = "The requested path is invalid.";
    internal static readonly string AlObjectNotFound = "The requested AL object does not exist.";
    internal static readonly string DeclarationNotLocated = "The requested declaration could not be located.";
    internal static readonly string ServiceUnavailable = "The CodeGraph service is not running or is unavailable.";
    /// <summary>
    /// GraphLoading and WorkspaceReloading are the only texts that ask for a retry, because they
    /// describe a passing state rather than bad input.
    /// </summary>
    internal static readonly string GraphLoading = "The CodeGraph is currently loading. Graph-dependent tools are temporarily unavailable — please retry in a few seconds.";
    internal static readonly string InvalidNodeIds = "One or more node IDs are not valid code graph node IDs.";
    /// <summary>
    /// Unlike InvalidNodeIds, this covers IDs that may be well formed yet have no Prism Path
    /// address.
    /// </summary>
    internal static readonly string NodeIdsWithoutPrismPath = "One or more node IDs have no Prism Path address.";
    internal static readonly string ModuleNotFound = "The requested module does not exist in the workspace.";
    internal static readonly string RequestPropertyMissing = "A required request property is missing.";
    internal static readonly string WorkspaceReloading = "The workspace is currently reloading. Please retry shortly.";
    internal static readonly string InvalidRequest = "The request is invalid.";
    internal static readonly string CapabilityNotLicensed = "The requested capability is not enabled by the current license.";
    internal static readonly string InvalidPatternExpression = "The supplied pattern expression is invalid.";
    /// <summary>
    /// The indexed content is stale compared with the file now on disk.
    /// </summary>
    internal static readonly string FileChangedOnDisk = "The file changed on disk after the workspace was indexed.";
    internal static readonly string NoDeclarationAtPosition = "No AL declaration contains the requested position.";
}
