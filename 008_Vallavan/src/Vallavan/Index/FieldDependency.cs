/*
 * Records that an object depends on a named field in a given way. Field names are matched ignoring
 * case everywhere: in HasField, in equality and in the hash. So "Amount" and "AMOUNT" with the
 * same kind are one dependency.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Index
{
  [Serializable]
  [DebuggerDisplay("{DependencyType} @ {Field}")]
  public readonly struct FieldDependency : IEquatable<FieldDependency>
  {
    internal readonly ObjectDependencyKind DependencyKind;
    internal readonly string FieldName;

    /// <summary>The field name as the dump writer reads it.</summary>
    internal string bar => FieldName;

    public ObjectDependencyKind DependencyType
    {
      get
      {
        return DependencyKind;
      }
    }
    public string Field
    {
      get
      {
        return FieldName;
      }
    }
    public FieldDependency(ObjectDependencyKind dependencyType, string field)
    {
      this.DependencyKind = dependencyType;
      this.FieldName = field;
    }
    public override string ToString()
    {
        return $"FieldDependency {{ DependencyType = {this.DependencyType}, Field = {this.Field} }}";
    }
    public bool HasField(string field)
    {
      return string.Equals(this.FieldName, field, StringComparison.OrdinalIgnoreCase);
    }
    public override int GetHashCode()
    {
      // Hashes the name with the same ordinal-ignore-case comparer that equality uses, so values
      // that Equals treats as equal always land in the same bucket.
      return HashCode.Combine(this.DependencyKind, StringComparer.OrdinalIgnoreCase.GetHashCode(FieldName));
    }
    public override bool Equals(object y)
    {
      if (y is FieldDependency y2)
      {
        FieldDependency obj = this;
        // Equality is implemented explicitly on the interface, so it can only be reached through
        // this cast.
        return ((IEquatable<FieldDependency>)obj).Equals(y2);
      }
      return false;
    }
    bool IEquatable<FieldDependency>.Equals(FieldDependency y)
    {
      // The kind must match exactly, while the field name ignores case.
      if (DependencyKind == y.DependencyKind)
      {
        return string.Equals(this.FieldName, y.FieldName, StringComparison.OrdinalIgnoreCase);
      }
      return false;
    }
  }
}
