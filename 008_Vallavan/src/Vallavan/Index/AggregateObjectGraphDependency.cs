/*
 * Pairs one graph node with a 64-bit flag set of dependency kinds, so a single readonly value can
 * carry every kind of dependency on that target. Both values are fixed by the constructor and
 * exposed only through read-only properties.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Index
{
  [Serializable]
  [DebuggerDisplay("{Reference}")]
  public readonly struct AggregateObjectGraphDependency
  {
    internal readonly ObjectGraphNode TargetNode;
    internal readonly Flags64<ObjectDependencyKind> KindFlags;

    public ObjectGraphNode Node
    {
      get
      {
        return TargetNode;
      }
    }
    public Flags64<ObjectDependencyKind> Kinds
    {
      get
      {
        return KindFlags;
      }
    }
    public AggregateObjectGraphDependency(
      ObjectGraphNode node,
      Flags64<ObjectDependencyKind> kinds
    )
    {
      this.TargetNode = node;
      this.KindFlags = kinds;
    }
    public override string ToString()
    {
        return $"AggregateObjectGraphDependency {{ Node = {this.Node}, Kinds = {this.Kinds} }}";
    }
  }
}
