namespace Vallavan.Remoting.Interface.Models.Rpc;

/// <summary>
/// Wire form where levels travel as text and are parsed on read.
/// </summary>
public sealed class RpcTracingFailFastRequest
{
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
    public string SourceLevels { get; set; }
}
