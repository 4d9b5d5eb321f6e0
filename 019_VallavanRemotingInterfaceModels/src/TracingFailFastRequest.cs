/*
 * Converts a fail-fast tracing request between its wire form, where SourceLevels is text, and a
 * model holding parsed System.Diagnostics.SourceLevels flags. The first constructor parses and
 * fills defaults, the second defaults to Error and enabled, and ToRpc writes the flags back as
 * enum name text.
 */
using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Remoting.Interface.Models;

public sealed class TracingFailFastRequest
{
    public TracingFailFastRequest(RpcTracingFailFastRequest request)
    {
        // A blank source is replaced by the marker "empty:", which ToRpc then sends in place of
        // the blank.
        Source = string.IsNullOrWhiteSpace(request.Source) ? "empty:" : request.Source;

        // Parsing is case-sensitive and accepts comma-separated names such as "Error, Warning";
        // null, unknown or differently cased text falls back to Error.
        if (!Enum.TryParse(request.SourceLevels, out System.Diagnostics.SourceLevels parsedSourceLevels))
            parsedSourceLevels = System.Diagnostics.SourceLevels.Error;

        SourceLevels = parsedSourceLevels;
        Enabled = request.Enabled;
    }

    public TracingFailFastRequest(
        string source,
        System.Diagnostics.SourceLevels sourceLevels = System.Diagnostics.SourceLevels.Error,
        bool enabled = true)
    {
        Enabled = enabled;
        Source = source;
        SourceLevels = sourceLevels;
    }

    public RpcTracingFailFastRequest ToRpc() => new()
    {
        Enabled = Enabled,
        Source = Source,
        SourceLevels = SourceLevels.ToString()
    };

    /// <summary>
    ///     Enabled or Disable customized fail-fast for target source.
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    ///     Tracing source, inc. e.g. <code>Prism.ALServer.Diagnostics.Events.DispatchRawException</code>.
    /// </summary>
    public string Source { get; set; }

    /// <summary>
    ///     One or more of the SourceLevels e.g. <code>System.Diagnostics.SourceLevels.Error</code>
    /// </summary>
    public System.Diagnostics.SourceLevels SourceLevels { get; set; }
}
