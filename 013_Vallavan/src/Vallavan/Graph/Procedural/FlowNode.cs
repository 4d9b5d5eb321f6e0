/*
 * Holds an integer pair (Id, Depth) with value semantics: equality, hashing and ordering all use
 * both fields, and ordering looks at Id first and Depth only to break ties. The generic, object
 * and comparer-taking overloads all run the same field comparisons, and the passed IComparer or
 * IEqualityComparer is never consulted. A null FlowNode sorts before any instance.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Procedural;

[Serializable]
public sealed class FlowNode: IEquatable<FlowNode>, IStructuralEquatable, IComparable<FlowNode>, IComparable, IStructuralComparable
{
  /// <summary>
  /// Id and Depth only read these fields, but because they are internal, code in the same assembly
  /// can still write them, which changes the hash and ordering of an instance already held in a
  /// set, dictionary or sorted collection.
  /// </summary>
  internal int IdValue;

  internal int DepthValue;

  public int Id
{
    get
    {
      return this.IdValue;
    }
}

  public int Depth
{
    get
    {
      return this.DepthValue;
    }
}
  public FlowNode(int id, int depth)
{
  this.IdValue = id;
    this.DepthValue = depth;
}
  public override string ToString()
  {
    return $"FlowNode {{ Id = {this.Id}, Depth = {this.Depth} }}";
  }
  /// <summary>
  /// Id decides the order and Depth is compared only on equal Id: (1,5) vs (1,3) gives 1, and (1,5)
  /// vs (2,0) gives -1. A non-null instance compared with null returns 1.
  /// </summary>
  public int CompareTo(FlowNode obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        int thisId = this.IdValue;
        int otherId = obj.IdValue;
        int idOrder = thisId < otherId ? -1 : (thisId > otherId ? 1 : 0);
        if (idOrder != 0)
        {
          return idOrder;
        }
        int thisDepth = this.DepthValue;
        int otherDepth = obj.DepthValue;
        int depthOrder = thisDepth < otherDepth ? -1 : (thisDepth > otherDepth ? 1 : 0);
        return depthOrder;
      }
      return 1;
    }
    return obj != null ? -1 : 0;
  }
  /// <summary>
  /// The cast throws InvalidCastException for a non-FlowNode argument; a null argument passes the
  /// cast and yields 1.
  /// </summary>
  public int CompareTo(object obj)
  {
    return this.CompareTo((FlowNode) obj);
  }
  /// <summary>
  /// The comparer argument is ignored, so the result always matches CompareTo(FlowNode).
  /// </summary>
  public int CompareTo(object obj, IComparer comp)
  {
    FlowNode flowNode = (FlowNode) obj;
    if (this != null)
    {
      if ((FlowNode) obj != null)
      {
        int thisId = this.IdValue;
        int otherId = flowNode.IdValue;
        int idOrder = thisId < otherId ? -1 : (thisId > otherId ? 1 : 0);
        if (idOrder != 0)
        {
          return idOrder;
        }
        int thisDepth = this.DepthValue;
        int otherDepth = flowNode.DepthValue;
        int depthOrder = thisDepth < otherDepth ? -1 : (thisDepth > otherDepth ? 1 : 0);
        return depthOrder;
      }
      return 1;
    }
    return (FlowNode) obj != null ? -1 : 0;
  }
  public int GetHashCode(IEqualityComparer comp)
  {
    if (this != null)
    {
      int hash = 0;
      // Mixes Depth into a zero seed with a shift-and-add step, then mixes Id into that result the
      // same way, so swapping Id and Depth generally gives a different hash.
      hash = -1640531527 + (this.DepthValue + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (this.IdValue + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    return 0;
  }
  public sealed override int GetHashCode()
  {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  public bool Equals(FlowNode obj, IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (this.IdValue == obj.IdValue)
        {
          if (this.DepthValue == obj.DepthValue)
            return true;
          return false;
        }
        return false;
      }
      return false;
    }
    return obj == null;
  }
  /// <summary>
  /// A non-FlowNode or null argument returns false without reaching the field comparison, and comp
  /// is unused.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp)
  {
    FlowNode other = this;
    return obj is FlowNode obj1 && other.Equals(obj1, comp);
  }
  public bool Equals(FlowNode obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (this.IdValue == obj.IdValue)
        {
          if (this.DepthValue == obj.DepthValue)
            return true;
          return false;
        }
        return false;
      }
      return false;
    }
    return obj == null;
  }
  public sealed override bool Equals(object obj)
  {
    return obj is FlowNode obj1 && this.Equals(obj1);
  }
}
