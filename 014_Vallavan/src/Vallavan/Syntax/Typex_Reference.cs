using System.Collections.Immutable;

namespace Vallavan.Syntax {
  /// <summary>
  /// Helpers over the two cases of Reference. Tag 0 holds a numeric id in _id. Tag 1 holds a
  /// QualifiedName in _qname.
  /// </summary>
  public static partial class Typex_Reference {
    /// <summary>
    /// Returns the id boxed as an int for tag 0, or the QualifiedName for tag 1. Callers must
    /// type-test the result.
    /// </summary>
    public static object GetIdOrName(Reference a) {
      if (a.Tag == 1) {
      } else {
        return a._id;
      }
      return a._qname;
    }
    /// <summary>
    /// IsId tests for tag other than 1, and IsName tests for tag other than 0. With only the two
    /// tags they are exact opposites.
    /// </summary>
    public static bool IsId(Reference a) {
      if (a.Tag == 1) {
      } else {
        return true;
      }
      return false;
    }
    public static bool IsName(Reference a) {
      if (a.Tag == 0) {
      } else {
        return true;
      }
      return false;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<int> TryGetId(Reference a) {
      if (a.Tag == 1) {
      } else {
        return Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(a._id);
      }
      return Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<QualifiedName> TryGetQualifiedName(Reference a) {
      if (a.Tag == 0) {
      } else {
        return Microsoft.FSharp.Core.FSharpValueOption<QualifiedName>.NewValueSome(a._qname);
      }
      return Microsoft.FSharp.Core.FSharpValueOption<QualifiedName>.ValueNone;
    }
    /// <summary>
    /// Gives the text of the last part only. For a name with parts A, B and C it gives "C". It
    /// assumes Identifiers is non-empty; an empty Identifiers would index at -1 and throw.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<string> TryGetName(Reference a) {
      if (a.Tag == 1) {
      } else {
        return Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
      }
      var b = a._qname;
      return Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(b.Identifiers[b.Identifiers.Length - 1].Name);
    }
    /// <summary>
    /// Keeps the last part wrapped as a one-part QualifiedName rather than as text. It has the same
    /// non-empty requirement as TryGetName.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<QualifiedName> TryGetLastSegment(Reference a) {
      if (a.Tag == 1) {
      } else {
        return Microsoft.FSharp.Core.FSharpValueOption<QualifiedName>.ValueNone;
      }
      var b = a._qname;
      return Microsoft.FSharp.Core.FSharpValueOption<QualifiedName>.NewValueSome(new QualifiedName(b.Identifiers.Slice(b.Identifiers.Length - 1, 1)));
    }
    /// <summary>
    /// An id reference is returned unchanged. A name reference is rebuilt from its last part only,
    /// so the parts A, B and C become a reference to C alone.
    /// </summary>
    public static Reference ToUnqualifiedReference(Reference a) {
      if (a.Tag == 1) {
      } else {
        return a;
      }
      var b = a._qname;
      return Reference.NewNameReference(new QualifiedName(b.Identifiers.Slice(b.Identifiers.Length - 1, 1)));
    }
    /// <summary>
    /// Gives every part but the last. A single-part name has no parent and yields ValueNone, as an
    /// id reference does. The parts A, B and C give A and B.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<QualifiedName> TryGetParent(Reference a) {
      if (a.Tag == 1) {
      } else {
        return Microsoft.FSharp.Core.FSharpValueOption<QualifiedName>.ValueNone;
      }
      var b = a._qname;
      if (b.Identifiers.Length > 1) {
        return Microsoft.FSharp.Core.FSharpValueOption<QualifiedName>.NewValueSome(new QualifiedName(b.Identifiers.Slice(0, b.Identifiers.Length - 1)));
      }
      return Microsoft.FSharp.Core.FSharpValueOption<QualifiedName>.ValueNone;
    }
    /// <summary>
    /// The reference as AL text: the id in invariant digits, or the name with each part quoted
    /// where AL needs quotes.
    /// </summary>
    public static string Format(Reference a) {
      if (a.Tag == 1) {
        return a._qname.ToAlString(null);
      }
      return a._id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>The name when there is one and otherwise the id, as one text.</summary>
    public static string NameOrId(Reference a) {
      return Format(a);
    }
    /// <summary>The object name of a name reference (its last part); null for an id reference.</summary>
    public static object ObjectName(Reference a) {
      var name = TryGetName(a);
      return name.IsSome ? name.Item : null;
    }
    /// <summary>
    /// The qualification of a name reference: every part but the last, which a candidate's
    /// namespace must equal. A single-part name or an id reference has none.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<QualifiedName> TryGetQualification(Reference a) {
      return TryGetParent(a);
    }
  }
}
