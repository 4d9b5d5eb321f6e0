/*
 * Holds one dependency edge: the target node, an optional field through which the dependency is
 * made, and its kind. It is a sealed class with no Equals override, so two instances are equal
 * only when they are the same reference.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Index
{
  [Serializable]
  [DebuggerDisplay("{Reference} (Field {Field}) is {UsageType}")]
  public sealed class ObjectGraphDependency
  {
    internal ObjectGraphNode TargetNode;
    /// <summary>
    /// ValueNone means the dependency records no field.
    /// </summary>
    internal FSharpValueOption<string> FieldName;
    internal ObjectDependencyKind UsageKind;

    public ObjectGraphNode Node
    {
      get
      {
        return TargetNode;
      }
    }
    public FSharpValueOption<string> Field
    {
      get
      {
        return FieldName;
      }
    }
    public ObjectDependencyKind Kind
    {
      get
      {
        return UsageKind;
      }
    }
    public ObjectGraphDependency(
      ObjectGraphNode node,
      FSharpValueOption<string> field,
      ObjectDependencyKind kind
    )
    {
      this.TargetNode = node;
      this.FieldName = field;
      this.UsageKind = kind;
    }
    public override string ToString()
    {
        return $"ObjectGraphDependency {{ Node = {this.Node}, Field = {this.Field}, Kind = {this.Kind} }}";
    }
  }
}
