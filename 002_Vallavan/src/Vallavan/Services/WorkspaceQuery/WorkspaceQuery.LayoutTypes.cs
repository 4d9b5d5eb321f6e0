/*
 * Defines three closed, enum-like value sets. Each set has one static instance per case, told
 * apart only by an integer tag, and exposes these through static properties with matching Is
 * checks. Equality, hashing, ordering and ToString all read the tag alone. So two instances with
 * the same tag behave as one value, even when one is built separately through the internal
 * constructor. The structural overloads ignore the comparer passed in and defer to the plain tag
 * logic.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace Vallavan.Services.WorkspaceQuery {
  [Serializable]
  [DebuggerDisplay("{ToString(),nq}")]
  public sealed class FieldVisibility : IEquatable<FieldVisibility>, IStructuralEquatable, IComparable<FieldVisibility>, IComparable, IStructuralComparable {
    /// <summary>
    /// Case number: 0 is Standard, 1 is Promoted and 2 is Additional. It alone decides equality,
    /// hash and order.
    /// </summary>
    private readonly int _tag;

    private static readonly FieldVisibility _standard = new(0);
    private static readonly FieldVisibility _promoted = new(1);
    private static readonly FieldVisibility _additional = new(2);

    /// <summary>
    /// Internal, so code in the same assembly can create instances. One built with a singleton's
    /// tag compares equal to that singleton, since nothing checks reference identity.
    /// </summary>
    internal FieldVisibility(int tag) {
      _tag = tag;
    }

    public static FieldVisibility Standard => _standard;
    public bool IsStandard => Tag == 0;

    public static FieldVisibility Promoted => _promoted;
    public bool IsPromoted => Tag == 1;

    public static FieldVisibility Additional => _additional;
    public bool IsAdditional => Tag == 2;

    public int Tag => _tag;

    /// <summary>
    /// Any tag other than 0 or 1 prints as Additional, so an out-of-range tag does not throw here.
    /// </summary>
    public override String ToString() {
      return _tag switch {
        0 => "Standard",
        1 => "Promoted",
        _ => "Additional"
      };
    }

    /// <summary>
    /// Orders by tag difference, giving Standard &lt; Promoted &lt; Additional. For example,
    /// Standard against Additional gives 0 - 2 = -2. A null argument returns 1, so null sorts
    /// before every instance.
    /// </summary>
    public int CompareTo(FieldVisibility obj) {
      if (obj == null) {
        return 1;
      }
      return _tag == obj._tag ? 0 : _tag - obj._tag;
    }

    /// <summary>
    /// The direct cast throws InvalidCastException for a non-FieldVisibility argument. Null casts
    /// to null and yields 1.
    /// </summary>
    public int CompareTo(Object obj) {
      return CompareTo((FieldVisibility)obj);
    }

    /// <summary>
    /// The comparer is never consulted; the result is the plain tag order.
    /// </summary>
    public int CompareTo(Object obj, IComparer comp) {
      return CompareTo((FieldVisibility)obj);
    }

    public int GetHashCode(IEqualityComparer comp) {
      return _tag;
    }

    /// <summary>
    /// The hash is the tag itself, which keeps it consistent with the tag-based Equals.
    /// </summary>
    public override int GetHashCode() {
      return _tag;
    }

    public bool Equals(FieldVisibility obj, IEqualityComparer comp) {
      return obj != null && _tag == obj._tag;
    }

    public bool Equals(Object obj, IEqualityComparer comp) {
      return obj is FieldVisibility other && Equals(other, comp);
    }

    public bool Equals(FieldVisibility obj) {
      return obj != null && _tag == obj._tag;
    }

    public override bool Equals(Object obj) {
      return obj is FieldVisibility other && Equals(other);
    }
  }

  [Serializable]
  [DebuggerDisplay("{ToString(),nq}")]
  public sealed class Column : IEquatable<Column>, IStructuralEquatable, IComparable<Column>, IComparable, IStructuralComparable {
    /// <summary>
    /// Case number: 0 is Left and 1 is Right, with the same tag-only semantics as FieldVisibility.
    /// </summary>
    private readonly int _tag;

    private static readonly Column _left = new(0);
    private static readonly Column _right = new(1);

    internal Column(int tag) {
      _tag = tag;
    }

    public static Column Left => _left;
    public bool IsLeft => Tag == 0;

    public static Column Right => _right;
    public bool IsRight => Tag == 1;

    public int Tag => _tag;

    public override String ToString() {
      // Every tag except 0 prints as Right.
      return _tag switch {
        0 => "Left",
        _ => "Right"
      };
    }

    /// <summary>
    /// Left sorts before Right because 0 - 1 = -1. A null argument returns 1.
    /// </summary>
    public int CompareTo(Column obj) {
      if (obj == null) {
        return 1;
      }
      return _tag == obj._tag ? 0 : _tag - obj._tag;
    }

    /// <summary>
    /// The cast throws for other types, while null reaches the null branch and yields 1.
    /// </summary>
    public int CompareTo(Object obj) {
      return CompareTo((Column)obj);
    }

    public int CompareTo(Object obj, IComparer comp) {
      return CompareTo((Column)obj);
    }

    public int GetHashCode(IEqualityComparer comp) {
      return _tag;
    }

    public override int GetHashCode() {
      return _tag;
    }

    public bool Equals(Column obj, IEqualityComparer comp) {
      return obj != null && _tag == obj._tag;
    }

    public bool Equals(Object obj, IEqualityComparer comp) {
      return obj is Column other && Equals(other, comp);
    }

    public bool Equals(Column obj) {
      return obj != null && _tag == obj._tag;
    }

    public override bool Equals(Object obj) {
      return obj is Column other && Equals(other);
    }
  }

  [Serializable]
  [DebuggerDisplay("{ToString(),nq}")]
  public sealed class SectionSizing : IEquatable<SectionSizing>, IStructuralEquatable, IComparable<SectionSizing>, IComparable, IStructuralComparable {
    /// <summary>
    /// Case number: 0 is SizeToContent, 1 is SizeToContentWithLimits and 2 is SizeToFillSpace.
    /// </summary>
    private readonly int _tag;

    private static readonly SectionSizing _sizeToContent = new(0);
    private static readonly SectionSizing _sizeToContentWithLimits = new(1);
    private static readonly SectionSizing _sizeToFillSpace = new(2);

    internal SectionSizing(int tag) {
      _tag = tag;
    }

    public static SectionSizing SizeToContent => _sizeToContent;
    public bool IsSizeToContent => Tag == 0;

    public static SectionSizing SizeToContentWithLimits => _sizeToContentWithLimits;
    public bool IsSizeToContentWithLimits => Tag == 1;

    public static SectionSizing SizeToFillSpace => _sizeToFillSpace;
    public bool IsSizeToFillSpace => Tag == 2;

    public int Tag => _tag;

    public override String ToString() {
      // Tags beyond 1 all print as SizeToFillSpace.
      return _tag switch {
        0 => "SizeToContent",
        1 => "SizeToContentWithLimits",
        _ => "SizeToFillSpace"
      };
    }

    /// <summary>
    /// For example, SizeToFillSpace against SizeToContent gives 2 - 0 = 2, so fill-space sorts
    /// last.
    /// </summary>
    public int CompareTo(SectionSizing obj) {
      if (obj == null) {
        return 1;
      }
      return _tag == obj._tag ? 0 : _tag - obj._tag;
    }

    public int CompareTo(Object obj) {
      return CompareTo((SectionSizing)obj);
    }

    /// <summary>
    /// The comparer is ignored, as in the other two types.
    /// </summary>
    public int CompareTo(Object obj, IComparer comp) {
      return CompareTo((SectionSizing)obj);
    }

    public int GetHashCode(IEqualityComparer comp) {
      return _tag;
    }

    public override int GetHashCode() {
      return _tag;
    }

    public bool Equals(SectionSizing obj, IEqualityComparer comp) {
      return obj != null && _tag == obj._tag;
    }

    /// <summary>
    /// Null and objects of other types are unequal. The comparer is passed along but the tag check
    /// never uses it.
    /// </summary>
    public bool Equals(Object obj, IEqualityComparer comp) {
      return obj is SectionSizing other && Equals(other, comp);
    }

    public bool Equals(SectionSizing obj) {
      return obj != null && _tag == obj._tag;
    }

    public override bool Equals(Object obj) {
      return obj is SectionSizing other && Equals(other);
    }
  }
}
