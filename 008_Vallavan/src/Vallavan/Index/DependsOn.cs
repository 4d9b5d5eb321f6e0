/*
 * Defines a marker value with no data: every instance equals every other, hashes to zero and
 * compares as equal, and Empty is simply the default value.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index
{
  [Serializable]
  public readonly struct DependsOn : IEquatable<DependsOn>, IStructuralEquatable, IComparable<DependsOn>, IComparable, IStructuralComparable
  {
    public static DependsOn Empty
    {
      get
      {
        return default;
      }
    }
    public int Tag
    {
      get
      {
        return 0;
      }
    }
    public override string ToString()
    {
        return $"DependsOn {{ Tag = {this.Tag} }}";
    }
    public int CompareTo(DependsOn obj)
    {
      return 0;
    }
    public int CompareTo(object obj)
    {
      // The cast is kept only for its type check: an object of another type throws
      // InvalidCastException instead of comparing as equal.
      _ = (DependsOn)obj;
      return 0;
    }
    public int CompareTo(object obj, IComparer comp)
    {
      _ = (DependsOn)obj;
      return 0;
    }
    public int GetHashCode(IEqualityComparer comp)
    {
      return 0;
    }
    /// <summary>
    /// Goes through the comparer overload, which ignores the comparer and returns 0.
    /// </summary>
    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(DependsOn obj, IEqualityComparer comp)
    {
      return true;
    }
    public bool Equals(object obj, IEqualityComparer comp)
    {
      return obj is DependsOn;
    }
    public bool Equals(DependsOn obj)
    {
      return true;
    }
    public override bool Equals(object obj)
    {
      return obj is DependsOn;
    }
  }
}
