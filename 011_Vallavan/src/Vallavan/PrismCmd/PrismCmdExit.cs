/*
 * Defines the command tool's process exit codes, each paired with a readable description; success
 * is zero and every failure code is negative.
 */
namespace Vallavan.PrismCmd;

using System;
using System.ComponentModel;

[Serializable]
public enum PrismCmdExit : int
{
    [Description("Ok")]
    Ok = 0,
    [Description("Generic error")]
    GenericError = -1,
    /// <summary>
    /// Codes are grouped by tens: workspace type problems near -10, parsing and graph translation
    /// near -20, server and license problems near -30, package cache clearing near -40.
    /// </summary>
    [Description("Unrecognized workspace type")]
    UnrecognizedWorkspaceType = -10,
    [Description("Unsupported workspace type")]
    UnsupportedWorkspaceType = -11,
    [Description("Compilation unit parse error")]
    CompilationUnitParseError = -20,
    [Description("Graph translation error")]
    GraphTranslationError = -21,
    [Description("Port unavailable")]
    PortUnavailable = -30,
    [Description("Redirected stdio not supported (MCP server is HTTP-only)")]
    RedirectedStdioNotSupported = -31,
    /// Required license feature is not enabled.
    [Description("Required license feature is not enabled")]
    LicenseUnavailable = -32,
    /// <summary>
    /// Unlike LicenseUnavailable, this means the key itself was refused rather than a feature being
    /// absent.
    /// </summary>
    [Description("License key rejected (invalid, expired, or not valid on this machine)")]
    LicenseRejected = -33,
    /// One or more selected package caches could not be removed.
    [Description("Package cache clear removed some but not all selected packages")]
    PackageCacheClearIncomplete = -40,
    /// The interactive clear was not confirmed.
    [Description("Package cache clear was not confirmed")]
    PackageCacheClearAborted = -41,
}
