/*
 * Models an F# union for the outcome of a cleanup. Success is one shared instance, and Failure
 * carries a list of (tag, exception) pairs. Tag gives the case index, 0 or 1. The equality and
 * hash members compare the case first and then compare the Failure lists structurally.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis.Cleanup {

  [Serializable]
  [StructLayout (LayoutKind.Auto, CharSet = CharSet.Auto)]
  [RequireQualifiedAccess]
  [DebuggerDisplay ("{__DebugDisplay(),nq}")]
  [CompilationMapping (SourceConstructFlags.SumType)]
  public abstract class CleanupResult<T> :
    IEquatable<CleanupResult<T>>, IStructuralEquatable {

    /// <summary>
    /// Every Success is this one object, so any two successes are also reference-equal.
    /// </summary>
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal static readonly CleanupResult<T> _unique_Success = new _Success ();

    /// <summary>
    /// The internal constructor keeps the cases limited to the nested classes.
    /// </summary>
    internal CleanupResult () {}

    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    public static CleanupResult<T> Success {
      [CompilationMapping (SourceConstructFlags.UnionCase, 0)]
      get {
        return CleanupResult<T>._unique_Success;
      }
    }

    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    public bool IsSuccess {
      get {
        return this is CleanupResult<T>._Success;
      }
    }

    [CompilationMapping (SourceConstructFlags.UnionCase, 1)]
    public static CleanupResult<T> NewFailure (FSharpList<Tuple<T, Exception>> item) {
      return new Failure (item);
    }

    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    public bool IsFailure {
      get {
        return this is CleanupResult<T>.Failure;
      }
    }

    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    public int Tag {
      get {
        // Matches the UnionCase indices: 0 for Success, 1 for Failure.
        return this is CleanupResult<T>.Failure ? 1 : 0;
      }
    }

    internal object __DebugDisplay () {
      // The debugger display uses %+0.8A, while ToString uses plain %+A.
      return PrintFormatToString (new PrintfFormat<FSharpFunc<CleanupResult<T>, string>, Unit, string, string, string> ("%+0.8A")).Invoke (this);
    }

    public override string ToString () {
      return PrintFormatToString (new PrintfFormat<FSharpFunc<CleanupResult<T>, string>, Unit, string, string, CleanupResult<T>> ("%+A")).Invoke (this);
    }

    public int GetHashCode (IEqualityComparer comp) {
      if (this is CleanupResult<T>.Failure failure) {
        int hash = 1;
        // With hash = 1 the shifts give 64 + 0, so a Failure hashes to -1640531527 + its list hash
        // + 64. Success hashes to 0.
        return -1640531527 + (failure.item.GetHashCode (comp) + ((hash << 6) + (hash >> 2)));
      }
      return 0;
    }

    public sealed override int GetHashCode () {
      // The parameterless overload uses F#'s generic equality comparer, in step with Equals.
      return GetHashCode (LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals (CleanupResult<T> obj, IEqualityComparer comp) {
      if ((object) obj == null) {
        return false;
      }
      // Comparing tags first means both sides are the same case, so the cast below cannot fail.
      if (Tag != obj.Tag) {
        return false;
      }
      if (this is CleanupResult<T>.Failure failure) {
        CleanupResult<T>.Failure other = (CleanupResult<T>.Failure) obj;
        // The Failure lists are compared element by element with the given comparer.
        return failure.item.Equals ((object) other.item, comp);
      }
      // Both sides are Success here, and all successes are equal.
      return true;
    }

    public bool Equals (object obj, IEqualityComparer comp) {
      // null or any other type compares unequal.
      CleanupResult<T> other = obj as CleanupResult<T>;
      if (other != null) {
        return Equals (other, comp);
      }
      return false;
    }

    public bool Equals (CleanupResult<T> obj) {
      if ((object) obj == null) {
        return false;
      }
      if (Tag != obj.Tag) {
        return false;
      }
      if (this is CleanupResult<T>.Failure failure) {
        CleanupResult<T>.Failure other = (CleanupResult<T>.Failure) obj;
        // Unlike the comparer overload, this uses F#'s intrinsic equivalence-relation equality on
        // the two lists.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic (failure.item, other.item);
      }
      return true;
    }

    public sealed override bool Equals (object obj) {
      CleanupResult<T> other = obj as CleanupResult<T>;
      if (other != null) {
        return Equals (other);
      }
      return false;
    }

    [Serializable]
    [DebuggerTypeProxy (typeof (CleanupResult<>.FailureDebugView))]
    [DebuggerDisplay ("{__DebugDisplay(),nq}")]
    public class Failure : CleanupResult<T> {
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tuple<T, Exception>> item;

      internal Failure (FSharpList<Tuple<T, Exception>> item) {
        this.item = item;
      }

      [CompilationMapping (SourceConstructFlags.Field, 1, 0)]
      public FSharpList<Tuple<T, Exception>> Item {
        [DebuggerNonUserCode]
        get {
          return item;
        }
      }
    }

    /// <summary>
    /// Internal, so callers reach this case only through the Success property.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy (typeof (CleanupResult<>.SuccessDebugView))]
    [DebuggerDisplay ("{__DebugDisplay(),nq}")]
    internal class _Success : CleanupResult<T> {}

    /// <summary>
    /// Debugger proxy for Success; it shows no fields.
    /// </summary>
    internal class SuccessDebugView {
      [DebuggerBrowsable (DebuggerBrowsableState.Never)]
      internal CleanupResult<T>._Success _obj;

      public SuccessDebugView (CleanupResult<T>._Success obj) {
        _obj = obj;
      }
    }

    /// <summary>
    /// Debugger proxy that shows the Failure's list as Item.
    /// </summary>
    internal class FailureDebugView {
      [DebuggerBrowsable (DebuggerBrowsableState.Never)]
      internal CleanupResult<T>.Failure _obj;

      public FailureDebugView (CleanupResult<T>.Failure obj) {
        _obj = obj;
      }

      [CompilationMapping (SourceConstructFlags.Field, 1, 0)]
      public FSharpList<Tuple<T, Exception>> Item {
        get {
          return _obj.item;
        }
      }
    }
  }
}
