using System;
using Microsoft.FSharp.Core;
using Vallavan.Graph;

namespace Telemetry
{
    /// <summary>Keys a context path by the id of the node it was made for (its bottom node).</summary>
    [Serializable]
    internal sealed class PathToIdPairMapper : FSharpFunc<GraphNodePath, Tuple<int, GraphNodePath>>
    {
        internal PathToIdPairMapper()
        {
        }

        public override Tuple<int, GraphNodePath> Invoke(GraphNodePath path)
        {
            return new Tuple<int, GraphNodePath>(GraphNodePathModule.bottomId(path), path);
        }

        internal static readonly PathToIdPairMapper Instance = new PathToIdPairMapper();
    }
}
