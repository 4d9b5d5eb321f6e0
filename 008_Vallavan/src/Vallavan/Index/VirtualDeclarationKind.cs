/*
 * Models a closed set of five "virtual declaration" kinds as an F# union: an abstract base class
 * with one nested subclass per case, each holding a single item. Each subclass passes a fixed
 * integer tag (0 to 4) to the base constructor. Tag tests, comparison and equality all read that
 * tag. Callers build values only through the static New* factories and tell cases apart with Tag,
 * the Is* properties or a type test on the nested classes. Ordering sorts first by tag. Equal-tag
 * comparison, hashing and comparer-based equality are handed to VirtualDeclarationKindComparers,
 * while the parameterless Equals compares items case by case here.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index {
  /// <summary>
  /// Because of RequireQualifiedAccess, F# callers must write the case with its type prefix, for
  /// example VirtualDeclarationKind.ForControlArea, and not the bare case name. The debugger shows
  /// each value through __DebugDisplay, not through its fields.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute()]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  public abstract class VirtualDeclarationKind : global::System.IEquatable<VirtualDeclarationKind>, global::System.Collections.IStructuralEquatable, global::System.IComparable<VirtualDeclarationKind>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    /// <summary>
    /// Only the nested case classes call this constructor, each with its own fixed tag. Since it is
    /// internal, no code outside this assembly can add a new case. The tag is stored once and never
    /// changes, so a value's case is fixed for its whole life.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal VirtualDeclarationKind(int _tag) {
      this._tag = _tag;
    }

    /// <summary>Create an instance of the <c>ForDatabaseTriggerEvent</c> union case</summary>
    /// <param name="item">The input to <c>ForDatabaseTriggerEvent</c></param>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Index.VirtualDeclarationKind NewForDatabaseTriggerEvent(global::Vallavan.Index.DatabaseTriggerEvent item) {
      // Returns the value typed as the base class, so callers read the case back through Tag,
      // IsForDatabaseTriggerEvent or a type test. The item is stored as given, with no check.
      return new VirtualDeclarationKind.ForDatabaseTriggerEvent(item);
    }

    /// <summary>Test if this is an instance of the <c>ForDatabaseTriggerEvent</c> union case</summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsForDatabaseTriggerEvent {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 0 is the value that the ForDatabaseTriggerEvent constructor passes to base(0), so
        // this is true exactly for that case.
        return this._tag == 0;
      }
    }

    /// <summary>Create an instance of the <c>ForPageTriggerEvent</c> union case</summary>
    /// <param name="item">The input to <c>ForPageTriggerEvent</c></param>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Index.VirtualDeclarationKind NewForPageTriggerEvent(global::Vallavan.Index.PageTriggerEvent item) {
      // Builds case 1. Like the other factories, it stores the item without checking it.
      return new VirtualDeclarationKind.ForPageTriggerEvent(item);
    }

    /// <summary>Test if this is an instance of the <c>ForPageTriggerEvent</c> union case</summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsForPageTriggerEvent {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Matches base(1) in the ForPageTriggerEvent constructor.
        return this._tag == 1;
      }
    }

    /// <summary>Create an instance of the <c>ForControlArea</c> union case</summary>
    /// <param name="item">The input to <c>ForControlArea</c></param>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Index.VirtualDeclarationKind NewForControlArea(global::Vallavan.Index.KnownControlArea item) {
      // Builds case 2, which carries a KnownControlArea.
      return new VirtualDeclarationKind.ForControlArea(item);
    }

    /// <summary>Test if this is an instance of the <c>ForControlArea</c> union case</summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsForControlArea {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Matches base(2) in the ForControlArea constructor.
        return this._tag == 2;
      }
    }

    /// <summary>Create an instance of the <c>ForActionArea</c> union case</summary>
    /// <param name="item">The input to <c>ForActionArea</c></param>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Index.VirtualDeclarationKind NewForActionArea(global::Vallavan.Index.KnownActionArea item) {
      // Builds case 3, which carries a KnownActionArea.
      return new VirtualDeclarationKind.ForActionArea(item);
    }

    /// <summary>Test if this is an instance of the <c>ForActionArea</c> union case</summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsForActionArea {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Matches base(3) in the ForActionArea constructor.
        return this._tag == 3;
      }
    }

    /// <summary>Create an instance of the <c>ForSystemField</c> union case</summary>
    /// <param name="item">The input to <c>ForSystemField</c></param>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Index.VirtualDeclarationKind NewForSystemField(global::Vallavan.Syntax.SystemFieldKind item) {
      // Builds case 4, which takes its item type from the Vallavan.Syntax namespace, not from
      // Index.
      return new VirtualDeclarationKind.ForSystemField(item);
    }

    /// <summary>Test if this is an instance of the <c>ForSystemField</c> union case</summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsForSystemField {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Matches base(4) in the ForSystemField constructor.
        return this._tag == 4;
      }
    }

    /// <summary>Get the integer tag associated with the union case</summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Tag {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tags run 0 to 4 in the order the cases are declared. CompareTo subtracts them directly,
        // so reordering the cases changes how values sort.
        return this._tag;
      }
    }

    /// <summary>
    /// Called by the DebuggerDisplay attribute on the class and on each case class. The "nq"
    /// specifier stops the debugger from wrapping the returned string in quotes. It uses a
    /// different format string from ToString, so the debugger text can differ from ToString output.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal object __DebugDisplay() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.VirtualDeclarationKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.VirtualDeclarationKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats the value with F#'s structured "%A" printing, which prints the case name and its
    /// item. The "+" flag asks for a fuller layout of the value.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.VirtualDeclarationKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<VirtualDeclarationKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, VirtualDeclarationKind>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders values first by case tag. Only values of the same case are compared by their items,
    /// through the external comparer.
    /// </summary>
    public int CompareTo(VirtualDeclarationKind obj) {
      // The same reference returns 0 at once, without looking at tags or items.
      if (object.ReferenceEquals(this, obj)) {
        return 0;
      }

      // This branch returns -1 when the receiver is null.
      if ((object)this == null) {
        return -1;
      }

      // A null argument sorts before any value, so any value compared with null returns 1.
      if ((object)obj == null) {
        return 1;
      }

      // Reads both tags before any item is touched, so values of different cases never reach the
      // item comparer.
      int tag1 = this._tag;
      int tag2 = obj._tag;
      if (tag1 == tag2) {
        return global::App.Comparison.VirtualDeclarationKindComparers.CompareKinds(this, obj, null);
      } else {
        // Tags are in the range 0 to 4, so the difference is between -4 and 4 and cannot overflow.
        // For example, ForControlArea (2) against ForDatabaseTriggerEvent (0) gives 2, so the
        // control-area value sorts after.
        return tag1 - tag2;
      }
    }

    /// <summary>
    /// The direct cast throws InvalidCastException when obj is not a VirtualDeclarationKind. A null
    /// obj casts to null and ends up returning 1.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((VirtualDeclarationKind)obj);
    }

    /// <summary>
    /// Structural comparison with a caller-supplied comparer. Unlike the typed CompareTo, it checks
    /// no tags here and hands the whole comparison, tags included, to CompareKindsWith.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
      if (object.ReferenceEquals(this, obj)) {
        return 0;
      }

      // The cast comes before the null checks, so a non-union argument throws
      // InvalidCastException, while null passes through and gives 1.
      VirtualDeclarationKind objTag = (VirtualDeclarationKind)obj;
      if ((object)this == null) {
        return -1;
      }

      if ((object)objTag == null) {
        return 1;
      }

      return global::App.Comparison.VirtualDeclarationKindComparers.CompareKindsWith(comp, this, objTag, null);
    }

    /// <summary>
    /// Structural hash with a caller-supplied comparer. A null receiver hashes to 0, and every
    /// other value is hashed by HashKind, which receives the comparer.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      if ((object)this == null) {
        return 0;
      }

      return global::App.Comparison.VirtualDeclarationKindComparers.HashKind(comp, this, null);
    }

    /// <summary>
    /// Sealed so that no case class can override it. It routes to the comparer overload with
    /// FSharp.Core's generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Comparer-based equality. It returns true for two nulls and otherwise hands both values and
    /// the comparer to KindsEqual.
    /// </summary>
    public bool Equals(VirtualDeclarationKind obj, global::System.Collections.IEqualityComparer comp) {
      if ((object)this == null) {
        return (object)obj == null;
      }

      return global::App.Comparison.VirtualDeclarationKindComparers.KindsEqual(this, obj, comp, null);
    }

    /// <summary>
    /// Plain equality: same tag first, then the items of that case compared without any external
    /// comparer.
    /// </summary>
    public bool Equals(VirtualDeclarationKind obj) {
      // Computed once and reused below, so null is handled before either tag is read.
      bool objNonNull = !object.ReferenceEquals(obj, null);
      if ((object)this == null)
        return !objNonNull;
      // A non-null receiver is never equal to null.
      if (!objNonNull)
        return false;
      int tag1 = this._tag;
      int tag2 = obj._tag;
      if (tag1 == tag2) {
        // Both tags are equal here, so each "as" cast below succeeds for the matching case class.
        switch (this._tag) {
          case 0: {
            VirtualDeclarationKind.ForDatabaseTriggerEvent objTag = this as VirtualDeclarationKind.ForDatabaseTriggerEvent;
            VirtualDeclarationKind.ForDatabaseTriggerEvent objTag2 = obj as VirtualDeclarationKind.ForDatabaseTriggerEvent;
            // The static object.Equals treats two null items as equal, and one null item as
            // unequal, before it calls the item's own Equals.
            return object.Equals(objTag.item, objTag2.item);
          }
          case 1: {
            VirtualDeclarationKind.ForPageTriggerEvent objTag3 = this as VirtualDeclarationKind.ForPageTriggerEvent;
            VirtualDeclarationKind.ForPageTriggerEvent objTag4 = obj as VirtualDeclarationKind.ForPageTriggerEvent;
            return object.Equals(objTag3.item, objTag4.item);
          }
          case 2: {
            VirtualDeclarationKind.ForControlArea objTag5 = this as VirtualDeclarationKind.ForControlArea;
            VirtualDeclarationKind.ForControlArea objTag6 = obj as VirtualDeclarationKind.ForControlArea;
            // Here, and for cases 3 and 4, the item's own Equals is called directly, not through
            // the static object.Equals used for cases 0 and 1.
            return objTag5.item.Equals(objTag6.item);
          }
          case 3: {
            VirtualDeclarationKind.ForActionArea objTag7 = this as VirtualDeclarationKind.ForActionArea;
            VirtualDeclarationKind.ForActionArea objTag8 = obj as VirtualDeclarationKind.ForActionArea;
            return objTag7.item.Equals(objTag8.item);
          }
          // Handles tag 4 (ForSystemField), the last declared case.
          default: {
            VirtualDeclarationKind.ForSystemField objTag9 = this as VirtualDeclarationKind.ForSystemField;
            VirtualDeclarationKind.ForSystemField objTag10 = obj as VirtualDeclarationKind.ForSystemField;
            return objTag9.item.Equals(objTag10.item);
          }
        }
      } else {
        // Values of different cases are never equal, whatever their items hold.
        return false;
      }
    }

    /// <summary>
    /// Sealed so that every case shares one definition. The "as" cast turns any non-union argument
    /// into null, and the typed Equals returns false for null.
    /// </summary>
    public sealed override bool Equals(object obj) {
      if (ReferenceEquals(this, obj)) {
        return true;
      }

      return this.Equals(obj as VirtualDeclarationKind);
    }

    /// <summary>
    /// Non-generic structural equality. It returns false for null or for an object of another type,
    /// and otherwise uses the comparer-based overload.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
      if (object.ReferenceEquals(this, obj)) {
        return true;
      }

      VirtualDeclarationKind objTag = obj as VirtualDeclarationKind;
      if (objTag == null) {
        return false;
      }

      return this.Equals(objTag, comp);
    }

    /// <summary>
    /// Set only in the base constructor. Tag, the Is* properties, CompareTo and Equals all read
    /// this field to find the case.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>Represents the union case <c>ForDatabaseTriggerEvent</c></summary>
    [global::System.Serializable()]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(VirtualDeclarationKind.DatabaseTriggerEventDebugView))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class ForDatabaseTriggerEvent : VirtualDeclarationKind {
      /// <summary>
      /// Fixes tag 0 for this case. It is internal, so code outside the assembly creates this case
      /// only through NewForDatabaseTriggerEvent.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ForDatabaseTriggerEvent(global::Vallavan.Index.DatabaseTriggerEvent item) : base(0) {
        this.item = item;
      }

      /// <summary>
      /// Readonly, so the item stays fixed after construction. Equals and the debug view read it
      /// directly, not through Item.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Index.DatabaseTriggerEvent item;

      /// <summary>Get the data for the union case.</summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.DatabaseTriggerEvent Item {
        // Public read-only access to the item, for callers that have type-tested a value as this
        // case.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.item;
        }
      }
    }

    /// <summary>Represents the union case <c>ForPageTriggerEvent</c></summary>
    [global::System.Serializable()]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(VirtualDeclarationKind.PageTriggerEventDebugView))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class ForPageTriggerEvent : VirtualDeclarationKind {
      /// <summary>
      /// Fixes tag 1 for this case. Outside the assembly, NewForPageTriggerEvent is the way to
      /// create it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ForPageTriggerEvent(global::Vallavan.Index.PageTriggerEvent item) : base(1) {
        this.item = item;
      }

      /// <summary>
      /// Readonly item. For this case, Equals compares it through the static object.Equals.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Index.PageTriggerEvent item;

      /// <summary>Get the data for the union case.</summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.PageTriggerEvent Item {
        // Returns the stored PageTriggerEvent unchanged.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.item;
        }
      }
    }

    /// <summary>Represents the union case <c>ForControlArea</c></summary>
    [global::System.Serializable()]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(VirtualDeclarationKind.ControlAreaDebugView))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class ForControlArea : VirtualDeclarationKind {
      /// <summary>
      /// Fixes tag 2 for this case. Outside the assembly, NewForControlArea is the way to create
      /// it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ForControlArea(global::Vallavan.Index.KnownControlArea item) : base(2) {
        this.item = item;
      }

      /// <summary>
      /// Readonly item. For this case, Equals calls the item's own Equals.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Index.KnownControlArea item;

      /// <summary>Get the data for the union case.</summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.KnownControlArea Item {
        // Returns the stored KnownControlArea unchanged.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.item;
        }
      }
    }

    /// <summary>Represents the union case <c>ForActionArea</c></summary>
    [global::System.Serializable()]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(VirtualDeclarationKind.ActionAreaDebugView))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class ForActionArea : VirtualDeclarationKind {
      /// <summary>
      /// Fixes tag 3 for this case. Outside the assembly, NewForActionArea is the way to create it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ForActionArea(global::Vallavan.Index.KnownActionArea item) : base(3) {
        this.item = item;
      }

      /// <summary>
      /// Readonly item. For this case, Equals calls the item's own Equals.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Index.KnownActionArea item;

      /// <summary>Get the data for the union case.</summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.KnownActionArea Item {
        // Returns the stored KnownActionArea unchanged.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.item;
        }
      }
    }

    /// <summary>Represents the union case <c>ForSystemField</c></summary>
    [global::System.Serializable()]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(VirtualDeclarationKind.SystemFieldDebugView))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class ForSystemField : VirtualDeclarationKind {
      /// <summary>
      /// Fixes tag 4. Equals reaches this case through its default branch.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ForSystemField(global::Vallavan.Syntax.SystemFieldKind item) : base(4) {
        this.item = item;
      }

      /// <summary>
      /// Readonly item. It holds a SystemFieldKind from the Syntax namespace.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Syntax.SystemFieldKind item;

      /// <summary>Get the data for the union case.</summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Syntax.SystemFieldKind Item {
        // Returns the stored SystemFieldKind unchanged.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// The DebuggerTypeProxy attribute on ForDatabaseTriggerEvent names this class, so the debugger
    /// shows only its Item property and hides the case's raw fields and inherited members.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName()]
    internal class DatabaseTriggerEventDebugView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public DatabaseTriggerEventDebugView(global::Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent _obj;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.DatabaseTriggerEvent Item {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          // Reads the case's internal field directly, which works because the proxy is nested in
          // the same class.
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// The debugger proxy for ForPageTriggerEvent, which exposes just its item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName()]
    internal class PageTriggerEventDebugView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public PageTriggerEventDebugView(global::Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent _obj;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.PageTriggerEvent Item {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          // Reads the internal item field of the wrapped case directly.
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// The debugger proxy for ForControlArea, which exposes just its item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName()]
    internal class ControlAreaDebugView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public ControlAreaDebugView(global::Vallavan.Index.VirtualDeclarationKind.ForControlArea obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Vallavan.Index.VirtualDeclarationKind.ForControlArea _obj;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.KnownControlArea Item {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          // Reads the internal item field of the wrapped case directly.
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// The debugger proxy for ForActionArea, which exposes just its item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName()]
    internal class ActionAreaDebugView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public ActionAreaDebugView(global::Vallavan.Index.VirtualDeclarationKind.ForActionArea obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Vallavan.Index.VirtualDeclarationKind.ForActionArea _obj;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Index.KnownActionArea Item {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          // Reads the internal item field of the wrapped case directly.
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// The debugger proxy for ForSystemField, the last case, which exposes just its item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName()]
    internal class SystemFieldDebugView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public SystemFieldDebugView(global::Vallavan.Index.VirtualDeclarationKind.ForSystemField obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Vallavan.Index.VirtualDeclarationKind.ForSystemField _obj;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public global::Vallavan.Syntax.SystemFieldKind Item {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          // Reads the internal item field of the wrapped case directly.
          return this._obj.item;
        }
      }
    }
  }
}
