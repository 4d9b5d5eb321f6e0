/*
 * Plain wire form of ObjectSweepRequest; it holds no defaults or bounds, so Sample stays 0 unless
 * the sender sets it.
 */
namespace Vallavan.Remoting.Interface.Models.Rpc;

public sealed class RpcObjectSweepRequest
{
    public string Workspace { get; set; }

    public string File { get; set; }

    public bool Outline { get; set; }

    public bool Scroll { get; set; }

    public int Sample { get; set; }

    public bool SystemInfo { get; set; }

    public bool Git { get; set; }

    public int LogLines { get; set; }

    public bool RowCosts { get; set; }
}
