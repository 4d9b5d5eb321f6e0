using System;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// How long one tool call is held waiting for long work (a reload) before it answers "running"
/// and leaves the work to carry on.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class McpHold
{
    internal readonly TimeSpan hold;

    public McpHold(TimeSpan hold) { this.hold = hold; }

    public TimeSpan Hold => hold;

    /// <summary>The tool guide's "at most 20 s per call".</summary>
    public static McpHold Default { get; } = new McpHold(TimeSpan.FromSeconds(20));

    /// <summary>The wait to suggest before asking again, from the work's progress when known.</summary>
    public static int RetryAfterSeconds(FSharpOption<double> percent) => McpErrorModule.loadingRetryAfterSeconds(percent);
}
