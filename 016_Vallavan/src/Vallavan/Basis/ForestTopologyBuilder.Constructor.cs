using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public sealed partial class ForestTopologyBuilder<TKey>
{
    /// <summary>
    /// An empty builder; keys are compared with the comparer given (default equality otherwise),
    /// and with maintainUniqueLinks a repeated parent-child link is refused rather than added twice.
    /// </summary>
    public ForestTopologyBuilder([OptionalArgument] FSharpOption<IEqualityComparer<TKey>> keyComparer, [OptionalArgument] FSharpOption<bool> maintainUniqueLinks)
    {
        this.keyComparer = keyComparer;
        this.keyEqComparer = keyComparer?.Value ?? EqualityComparer<TKey>.Default;
        this.maintainUniqueLinks = maintainUniqueLinks != null && maintainUniqueLinks.Value;
        this.nodeTreeMap = new Dictionary<TKey, bool>(keyEqComparer);
        this.parentChildrenTopology = new Dictionary<TKey, ImmutableArray<TKey>.Builder>(keyEqComparer);
        this.childParentTopology = new Dictionary<TKey, TKey>(keyEqComparer);
        this.parentChildPairSet = new HashSet<Tuple<TKey, TKey>>();
    }
}
