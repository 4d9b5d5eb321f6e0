namespace Vallavan.Prism.Mvvm.Interfaces;

/// <summary>
/// Static abstract filter, so it is resolved per node type without needing an instance.
/// </summary>
public interface ISupportFiltering<in TNode>
{
    /// <summary>
    /// Determines whether a node is included in the filtered projection.
    /// </summary>
    static abstract bool IsAccepted(TNode node);
}
