using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Remoting.Interface.Models;

public sealed class ObjectSweepRequest
{
    public ObjectSweepRequest(RpcObjectSweepRequest request)
    {
        // Blank input maps to "empty:" so the Uri constructors never receive an empty string.
        var rawWorkspace = string.IsNullOrWhiteSpace(request.Workspace) ? "empty:" : request.Workspace;
        var rawFile = string.IsNullOrWhiteSpace(request.File) ? "empty:" : request.File;

        WorkspaceUri = new Uri(Uri.UnescapeDataString(rawWorkspace));
        FileUri = new Uri(Uri.UnescapeDataString(rawFile));
        Outline = request.Outline;
        Scroll = request.Scroll;
        // Sample is clamped to at least 1, so a wire value of 0 or -3 reads as 1 and every line is
        // kept.
        Sample = Math.Max(1, request.Sample);
        SystemInfo = request.SystemInfo;
        Git = request.Git;
        // Negative tail lengths are clamped to 0, which omits the log; 50 stays 50.
        LogLines = Math.Max(0, request.LogLines);
        RowCosts = request.RowCosts;
    }

    /// <summary>
    /// Every flag stays false, Sample stays 1 and LogLines stays 0 unless set afterwards.
    /// </summary>
    public ObjectSweepRequest(Uri workspace, Uri file)
    {
        WorkspaceUri = workspace;
        FileUri = file;
    }

    /// <summary>
    /// Values are sent as stored; the clamping happens only when a request is read from the wire.
    /// </summary>
    public RpcObjectSweepRequest ToRpc() => new()
    {
        Workspace = WorkspaceUri.ToString() ?? "",
        File = FileUri?.ToString() ?? "",
        Outline = Outline,
        Scroll = Scroll,
        Sample = Sample,
        SystemInfo = SystemInfo,
        Git = Git,
        LogLines = LogLines,
        RowCosts = RowCosts
    };

    public Uri WorkspaceUri { get; set; }

    public Uri FileUri { get; set; }

    /// <summary>
    ///     Include <c>outline</c> (hierarchical symbol tree).
    /// </summary>
    public bool Outline { get; set; }

    /// <summary>
    ///     Include <c>scroll</c> window (lines around cursor).
    /// </summary>
    public bool Scroll { get; set; }

    /// <summary>
    ///     Every Nth line inside each collapsed symbol body in <c>scroll.extract.lines</c>
    ///     (1 = every line, 2 = every other line, …).
    /// </summary>
    public int Sample { get; set; } = 1;

    public bool SystemInfo { get; set; }

    /// <summary>
    ///     Include <c>git</c> HEAD state (<c>sha</c>, <c>dirty</c>, dirty file paths).
    /// </summary>
    public bool Git { get; set; }

    /// <summary>
    ///     Tail of Prism.ALServer log for active AL Language process; <c>0</c> = omit (<c>--log</c>).
    /// </summary>
    public int LogLines { get; set; }

    public bool RowCosts { get; set; }
}
