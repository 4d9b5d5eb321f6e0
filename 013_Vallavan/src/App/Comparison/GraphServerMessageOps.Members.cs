using Microsoft.FSharp.Core;
using Vallavan.Graph.Server;
using Vallavan.Syntax;

namespace App.Comparison
{
  static partial class GraphServerMessageOps
  {
    /// <summary>
    /// The node of the built-in Database.Commit in the active service's graph: the node the
    /// commit insights and commit evidence are computed against. A graph with no such node gives
    /// -1, a node id the server never hands out, so no commit is found.
    /// </summary>
    static int CommitNode(GraphServerService service)
    {
      var index = service.activationData.Value.BackingWorkspaceGraphIndex;
      return index.BuiltInFunctionIndex.TryGetValue(new TypeId("Database"), out var members)
        && members.TryGetValue("Commit", out var node) ? node : -1;
    }

    internal static int CreateToken(GraphServerService @this, Unit unitVar) => CommitNode(@this);

    internal static int cez(GraphServerService @this, Unit unitVar) => CommitNode(@this);

    internal static int FindPackCommitsAsyncSeq(GraphServerService @this, Unit unitVar) => CommitNode(@this);
  }
}
