namespace Vallavan.Prism.Mvvm.Interfaces;

using System.Collections.Generic;

/// <summary>
/// Adds the property names that trigger live refiltering, which a view such as a live-filtered
/// collection view can watch.
/// </summary>
public interface ISupportLiveFiltering<in TNode> : ISupportFiltering<TNode>
{
    /// <summary>
    /// Names of <typeparamref name="TNode"/> properties whose change should re-evaluate <see cref="ISupportFiltering{TNode}.IsAccepted"/>.
    /// </summary>
    static abstract IEnumerable<string> LiveFilteringPropertyNames { get; }
}
