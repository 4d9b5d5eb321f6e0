namespace Vallavan.Graph;

public abstract partial class GraphNode
{
    /// <summary>The case tags, in the order the cases are declared.</summary>
    public static class Tags
    {
        public const int Module = 0;
        public const int Object = 1;
        public const int Generic = 2;
        public const int Runtime = 3;
    }
}
