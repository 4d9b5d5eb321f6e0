using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static partial class ReachabilityMcpData
{
    /// <summary>
    /// Reads and writes a reachability expression as an object whose <c>kind</c> names the node
    /// (<c>leaf</c>, <c>and</c>, <c>or</c>, <c>not</c>), followed by the node's fields.
    /// </summary>
    public sealed class ReachabilityExprJsonConverter : McpDuConverter<ReachabilityExpr>
    {
        public ReachabilityExprJsonConverter() : base(McpDuConverter.DefaultDiscriminator) { }
    }
}
