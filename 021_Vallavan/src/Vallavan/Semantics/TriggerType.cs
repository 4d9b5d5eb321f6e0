/*
 * Models the kind of trigger a value belongs to as a closed three-case union: a table trigger that
 * wraps a TableTrigger payload, a payload-free OnRun trigger, and a catch-all other trigger.
 * OfName turns a name into a case, testing for "OnRun" before asking the table trigger lookup. The
 * two payload-free cases are shared instances exposed through static properties, while each table
 * trigger is a new object. Equality, ordering and hashing all compare the integer Tag first and
 * consult the wrapped item only when both sides are table triggers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics
{
  /// <summary>
  /// The type of a trigger for a particular value.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Auto,
    CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class TriggerType : IEquatable<TriggerType>,
                                      System.Collections.IStructuralEquatable,
                                      IComparable<TriggerType>, IComparable,
                                      System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Debugger display text, formatted with the "%+0.8A" print format so the debugger shows the
    /// case name and any payload.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCode]
    internal string __DebugDisplay() => ExtraTopLevelOperators
      .PrintFormatToString<FSharpFunc<TriggerType,string>>(
      new PrintfFormat<FSharpFunc<TriggerType,string>,Unit,string,string,string>(
        "%+0.8A")).Invoke(this);

    /// <summary>
    /// Same structured formatting as the debugger display, but with the plain "%+A" format.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators
      .PrintFormatToString<FSharpFunc<TriggerType,string>>(
      new PrintfFormat<FSharpFunc<TriggerType,string>,Unit,string,string,
                       TriggerType>("%+A")).Invoke(this);

    /// <summary>
    /// The constructor is internal, so outside this assembly the nested case classes are the only
    /// subclasses; the DynamicDependency attribute keeps fields, nested types and properties from
    /// being trimmed away.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      DynamicallyAccessedMemberTypes.PublicFields |
      DynamicallyAccessedMemberTypes.NonPublicFields |
      DynamicallyAccessedMemberTypes.PublicNestedTypes |
      DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
      DynamicallyAccessedMemberTypes.PublicProperties |
      DynamicallyAccessedMemberTypes.NonPublicProperties,
      typeof(TriggerType))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal TriggerType() { }
    /// <summary>
    /// Shared instance handed out by OnRunTrigger; equality goes by Tag, so a separately
    /// constructed instance still compares equal to it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly TriggerType _unique_OnRunTrigger = new _OnRunTrigger();
    /// <summary>
    /// Shared instance handed out by OtherTrigger, kept the same way as the OnRun instance.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly TriggerType _unique_OtherTrigger = new _OtherTrigger();
    /// <summary>
    /// Allocates a fresh case object on each call, unlike the two payload-free cases, which reuse
    /// one instance.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public static TriggerType NewTableTrigger(Vallavan.Semantics.TableTrigger item) =>
      new TableTrigger(item);
    /// <summary>
    /// Type test on the nested case class, which is the same check that makes Tag yield 0.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTableTrigger {
      [System.Diagnostics.DebuggerNonUserCode]
      get => (this is TableTrigger);
    }

    /// <summary>
    /// OnRun trigger.
    /// </summary>
    [Serializable()]
    [System.Runtime.CompilerServices.SpecialName()]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(_OnRunTrigger._DebugTypeProxy))]
    internal class _OnRunTrigger : TriggerType
    {
      /// <summary>
      /// Takes no payload, so every instance of this case is interchangeable in Equals, CompareTo
      /// and GetHashCode.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
        DynamicallyAccessedMemberTypes.PublicFields |
        DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties |
        DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(TriggerType))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal _OnRunTrigger() : base() {}
      /// <summary>
      /// Debugger type proxy.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName()]
      internal class _DebugTypeProxy
      {
        /// <summary>
        /// Holds the inspected object so the debugger shows this proxy instead of the raw instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
          DynamicallyAccessedMemberTypes.PublicFields |
          DynamicallyAccessedMemberTypes.NonPublicFields |
          DynamicallyAccessedMemberTypes.PublicProperties |
          DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof(TriggerType))]
        [System.Diagnostics.DebuggerNonUserCode]
        public _DebugTypeProxy(_OnRunTrigger obj) {
          _obj = obj;
        }
        /// <summary>
        /// Hidden from the debugger view, leaving the proxy with nothing to expand for a
        /// payload-free case.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(
          System.Diagnostics.DebuggerBrowsableState.Never)]
        internal _OnRunTrigger _obj;
      }
    }


    /// <summary>
    /// True for any _OnRunTrigger instance, not only the shared one.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsOnRunTrigger {
      [System.Diagnostics.DebuggerNonUserCode]
      get => (this is _OnRunTrigger);
    }
    /// <summary>
    /// Any trigger that is neither OnRun nor a table trigger.
    /// </summary>
    [Serializable()]
    [System.Runtime.CompilerServices.SpecialName()]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(_OtherTrigger._DebugTypeProxy))]
    internal class _OtherTrigger : TriggerType
    {
      [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
        DynamicallyAccessedMemberTypes.PublicFields |
        DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties |
        DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(TriggerType))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal _OtherTrigger() : base() {}
      /// <summary>
      /// Debugger type proxy.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName()]
      internal class _DebugTypeProxy
      {
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
          DynamicallyAccessedMemberTypes.PublicFields |
          DynamicallyAccessedMemberTypes.NonPublicFields |
          DynamicallyAccessedMemberTypes.PublicProperties |
          DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof(TriggerType))]
        [System.Diagnostics.DebuggerNonUserCode]
        public _DebugTypeProxy(_OtherTrigger obj) {
          _obj = obj;
        }
        [System.Diagnostics.DebuggerBrowsable(
          System.Diagnostics.DebuggerBrowsableState.Never)]
        internal _OtherTrigger _obj;
      }
    }


    /// <summary>
    /// Always returns the same cached object, so reference and value comparison agree for this
    /// case.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    public static TriggerType OnRunTrigger { [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [System.Diagnostics.DebuggerNonUserCode] get => _unique_OnRunTrigger;}
    /// <summary>
    /// Returns the cached catch-all instance that OfName falls back to when a name matches nothing
    /// else.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    public static TriggerType OtherTrigger { [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [System.Diagnostics.DebuggerNonUserCode] get => _unique_OtherTrigger;}
    /// <summary>
    /// True exactly when Tag is 2.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsOtherTrigger {
      [System.Diagnostics.DebuggerNonUserCode]
      get => (this is _OtherTrigger);
    }
    /// <summary>
    /// Case number used by every comparison and hash below: 0 for a table trigger, 1 for OnRun, 2
    /// for other.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(
      System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
      // Tests the two payload-free classes and lets anything else count as a table trigger.
      [System.Diagnostics.DebuggerNonUserCode]
      get => this is _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0);
    }
    /// <summary>
    /// Table trigger.
    /// </summary>
    [Serializable()]
    [System.Runtime.CompilerServices.SpecialName()]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(TableTrigger._DebugTypeProxy))]
    public class TableTrigger : TriggerType
    {
      /// <summary>
      /// The wrapped payload, set once in the constructor and exposed read-only through Item.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Semantics.TableTrigger item;

      [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
        DynamicallyAccessedMemberTypes.PublicFields |
        DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties |
        DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(TriggerType))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal TableTrigger(Vallavan.Semantics.TableTrigger item) : base() {
        // Stores the payload as given, with no null check.
        this.item = item;
      }
      /// <summary>
      /// Read-only accessor for the payload passed to NewTableTrigger.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Semantics.TableTrigger Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get => item;
      }
      /// <summary>
      /// Debugger type proxy.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName()]
      internal class _DebugTypeProxy
      {
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
          DynamicallyAccessedMemberTypes.PublicFields |
          DynamicallyAccessedMemberTypes.NonPublicFields |
          DynamicallyAccessedMemberTypes.PublicProperties |
          DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof(TriggerType))]
        [System.Diagnostics.DebuggerNonUserCode]
        public _DebugTypeProxy(TableTrigger obj) {
          _obj = obj;
        }
        [System.Diagnostics.DebuggerBrowsable(
          System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TableTrigger _obj;
        /// <summary>
        /// Lets the debugger expand a table trigger into its payload.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public Vallavan.Semantics.TableTrigger Item {
          [System.Diagnostics.DebuggerNonUserCode]
          get => _obj.item;
        }
      }
    }


    /// <summary>
    /// Orders first by Tag and, only when the tags match, by the payload; two table triggers
    /// compare their items with the generic comparer, and two equal payload-free cases give 0. With
    /// different tags the result is the tag difference, so other (2) against a table trigger (0)
    /// returns 2 and a table trigger against OnRun returns -1. A null argument sorts first, giving
    /// 1.
    /// </summary>
    public int CompareTo(TriggerType obj) =>
      this is null ? (obj is null ? 0 : -1) : (obj is null ? 1 :
        ((this is _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0)) == 
         (obj is _OtherTrigger ? 2 : (obj is _OnRunTrigger ? 1 : 0)) ? (this is 
          TableTrigger ? (((TableTrigger)this).item.CompareTo(((TableTrigger)obj)
                                                              .item,
                           LanguagePrimitives.GenericComparer)) : 0) : (this is 
          _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0)) -
         (obj is _OtherTrigger ? 2 : (obj is _OnRunTrigger ? 1 : 0))));

    /// <summary>
    /// Casts without a type check, so an argument that is not a TriggerType throws
    /// InvalidCastException instead of returning a result.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((TriggerType)(obj));

    /// <summary>
    /// Same ordering as the typed CompareTo, but table trigger payloads are compared with the
    /// supplied comparer; the argument is cast to TriggerType at each use, so other types throw
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) =>
      this is null ? ((TriggerType)(obj) is null ? 0 : -1) :
        ((TriggerType)(obj) is null ? 1 :
          ((this is _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0)) == 
           ((TriggerType)(obj) is _OtherTrigger ? 2 :
            (((TriggerType)(obj)) is _OnRunTrigger ? 1 : 0)) ? (this is 
            TableTrigger ?  ((TableTrigger)this).item.CompareTo(((TableTrigger)
            ((TriggerType)(obj))).item,
                                                                comp) :
            0) : (this is _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0)) -
           ((TriggerType)(obj) is _OtherTrigger ? 2 :
            (((TriggerType)(obj)) is _OnRunTrigger ? 1 : 0))));

    /// <summary>
    /// Hash that agrees with Equals: table triggers mix in their payload's hash, and the
    /// payload-free cases hash to their tag.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      // Keeps the hash defined for a null receiver, matching the null branches in Equals and
      // CompareTo.
      if (this is null) { return 0; }
      
      if (this is TableTrigger tableTrigger)
      {
        // Offsets the payload hash by a fixed constant, using the caller's comparer so structural
        // hashing reaches into the item.
        return -1640531527 + tableTrigger.item.GetHashCode(comp);
      }
      // Payload-free cases hash to their tag, so OnRun gives 1 and other gives 2.
      return this is _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0);
    }

    /// <summary>
    /// Sealed so subclasses cannot break the match with the sealed Equals, and routed through the
    /// generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives
                                                     .GenericEqualityComparer);

    /// <summary>
    /// Equal only when both tags match and, for table triggers, the payloads are equal under the
    /// supplied comparer; the cast of obj is safe because matching tags guarantee it is also a
    /// table trigger.
    /// </summary>
    public bool Equals(TriggerType obj, System.Collections.IEqualityComparer
                       comp) =>
      this is null ? obj is null : (!(obj is null) &&
        ((this is _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0)) 
         == (obj is _OtherTrigger ? 2 : (obj is _OnRunTrigger ? 1 : 0)) 
         && (this is TableTrigger ? ((TableTrigger)this).item
             .Equals(((TableTrigger)obj).item, comp) :
             true)));

    /// <summary>
    /// Any argument that is not a TriggerType, including null, gives false rather than throwing.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer
                       comp) => obj is TriggerType triggerType &&
                                this.Equals(triggerType, comp);

    /// <summary>
    /// True for OnRun and table triggers and false only for the catch-all case.
    /// </summary>
    public bool SupportsFindUsages =>
      this is _OnRunTrigger || !(this is _OtherTrigger);

    /// <summary>
    /// Matches "OnRun" ignoring case first, so "onrun" and "ONRUN" both give OnRunTrigger even if
    /// the table lookup would also know that name. Otherwise, a Some from TryOfName becomes a new
    /// table trigger. A None is null at runtime, so it fails the type pattern and the result is
    /// OtherTrigger, which is also what an unknown or null name gives.
    /// </summary>
    public static TriggerType OfName(string name) =>
      string.Equals("OnRun", name, StringComparison.OrdinalIgnoreCase) ?
        OnRunTrigger : (Vallavan.Semantics.TableTrigger.TryOfName(name) is
        FSharpOption<Vallavan.Semantics.TableTrigger> found ?
         NewTableTrigger(found.Value) :
         OtherTrigger);

    /// <summary>
    /// This method provides a concrete implementation of the function
    /// System.IEquatable`1[Vallavan.Semantics.TriggerType].Equals
    /// </summary>
    public bool Equals(TriggerType obj) =>
      this is null ? obj is null : (!(obj is null) &&
        ((this is _OtherTrigger ? 2 : (this is _OnRunTrigger ? 1 : 0))
         == (obj is _OtherTrigger ? 2 : (obj is _OnRunTrigger ? 1 : 0))
         && (this is TableTrigger ? ((TableTrigger)this).item
             .Equals(((TableTrigger)obj).item) :
             true)));

    /// <summary>
    /// This method provides a concrete implementation of the function
    /// System.Object.Equals
    /// </summary>
    public sealed override bool Equals(object obj) =>
      obj is TriggerType triggerType && this.Equals(triggerType);

  }
}
