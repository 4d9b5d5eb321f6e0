/*
 * Models one override of an outline property as a closed set of ten cases, each carrying one
 * value: a string, a bool, a string list, or an ObsoleteInfo, CalcFormula or FieldClass value. The
 * abstract base stores an integer tag from 0 to 9. Each nested case class passes its own tag to
 * the base constructor, and Tag and every IsX property read only that tag. Callers build values
 * with the static NewX methods, test the case with Tag or an IsX property, then cast to the nested
 * class to read Item. The DebugView classes and __DebugDisplay only serve the debugger, while
 * ToString formats the whole value through F# printf.
 */
namespace Vallavan.Services.WorkspaceQuery {
  using System;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.CompilerServices;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  
  /// <summary>
  /// RequireQualifiedAccess makes F# code name a case with the type prefix, as in
  /// OutlinePropertyOverride.Caption. NoEquality and NoComparison stop F# code from using = or
  /// compare on these values. The class declares no Equals override, so from C# Equals falls back
  /// to reference identity. LayoutKind.Auto lets the runtime choose the field order, so no code
  /// should rely on a fixed memory layout.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet=global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
  [global::Microsoft.FSharp.Core.NoEquality]
  [global::Microsoft.FSharp.Core.NoComparison]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class OutlinePropertyOverride {
    /// <summary>
    /// Case discriminator, running from 0 for Caption to 9 for SharedLayout in declaration order.
    /// It is readonly and set once by the base constructor, so a value never changes case. Tag and
    /// every IsX property compare this field instead of testing the runtime type. If a nested class
    /// passed the wrong number to base(), the reported case would disagree with its actual type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    
    /// <summary>
    /// The constructor is internal, so only code in this assembly can add case classes, and each
    /// one calls it with a fixed tag. The DynamicDependency attribute asks the trimmer to keep this
    /// type's fields, properties and nested types whenever this constructor is kept. That matters
    /// because the %A formatting in ToString reads the value by reflection.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal OutlinePropertyOverride(int _tag) {
      this._tag = _tag;
    }
    
    /// <summary>
    /// Factory for tag 0. CompilationMapping index 0 must match the tag that Caption passes to
    /// base, because F# reflection uses this index to find the case. The string is stored as given,
    /// with no null or empty check, so NewCaption(null) yields a Caption whose Item is null.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewCaption(global::System.String item) {
      return new OutlinePropertyOverride.Caption(item);
    }
    
    /// <summary>
    /// True only for tag 0. Tag == 0 and a type test against Caption give the same answer, as long
    /// as each constructor keeps its fixed tag.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsCaption {
      [DebuggerNonUserCode]
      get {
        return this._tag == 0;
      }
    }
    
    /// <summary>
    /// Factory for tag 1. The ObsoleteInfo argument is stored without inspection. The result is
    /// typed as the base class, so a caller needs a cast to Obsolete to read Item.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewObsolete(ObsoleteInfo item) {
      return new OutlinePropertyOverride.Obsolete(item);
    }
    
    /// <summary>
    /// Checks tag 1 only; the ObsoleteInfo payload plays no part in the answer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsObsolete {
      [DebuggerNonUserCode]
      get {
        return this._tag == 1;
      }
    }
    
    /// <summary>
    /// Factory for tag 2. Editable, Visible and SharedLayout all carry a bool, so the tag, not the
    /// payload type, tells them apart. For example, NewEditable(true) and NewVisible(true) both
    /// hold true but report tags 2 and 3.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewEditable(bool item) {
      return new OutlinePropertyOverride.Editable(item);
    }
    
    /// <summary>
    /// A true result says only that the case is Editable. The flag it carries may still be false,
    /// so cast and read Item to get the value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsEditable {
      [DebuggerNonUserCode]
      get {
        return this._tag == 2;
      }
    }
    
    /// <summary>
    /// Factory for tag 3. NewVisible(false) still produces a Visible case with tag 3; the false
    /// lives only in Item.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewVisible(bool item) {
      return new OutlinePropertyOverride.Visible(item);
    }
    
    /// <summary>
    /// Compares against 3, the position of Visible among the ten cases.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsVisible {
      [DebuggerNonUserCode]
      get {
        return this._tag == 3;
      }
    }
    
    /// <summary>
    /// Factory for tag 4. Importance is kept as a plain string, so any text, including null or
    /// empty, is accepted, and nothing here checks its content.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewImportance(global::System.String item) {
      return new OutlinePropertyOverride.Importance(item);
    }
    
    /// <summary>
    /// Checks tag 4 only, whatever string the case holds.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsImportance {
      [DebuggerNonUserCode]
      get {
        return this._tag == 4;
      }
    }
    
    /// <summary>
    /// Factory for tag 5, holding an immutable F# list of strings. The empty list is a valid
    /// payload, so IsOptionMembers can be true while Item has no elements. The order of the list
    /// and any duplicates are kept exactly as passed.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewOptionMembers(global::Microsoft.FSharp.Collections.FSharpList<global::System.String> item) {
      return new OutlinePropertyOverride.OptionMembers(item);
    }
    
    /// <summary>
    /// Checks tag 5 only; it does not tell whether the list is empty.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsOptionMembers {
      [DebuggerNonUserCode]
      get {
        return this._tag == 5;
      }
    }
    
    /// <summary>
    /// Factory for tag 6. The relation text is stored as an unchecked string, in the same way as
    /// Caption and Importance.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewTableRelation(global::System.String item) {
      return new OutlinePropertyOverride.TableRelation(item);
    }
    
    /// <summary>
    /// Checks tag 6 only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsTableRelation {
      [DebuggerNonUserCode]
      get {
        return this._tag == 6;
      }
    }
    
    /// <summary>
    /// Factory for tag 7. The parameter type is written with the global:: prefix because, inside
    /// this class, the bare name CalcFormula means the nested case class. The return value is the
    /// nested case class, typed as the base.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewCalcFormula(global::Vallavan.Syntax.CalcFormula item) {
      return new OutlinePropertyOverride.CalcFormula(item);
    }
    
    /// <summary>
    /// Checks tag 7 only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsCalcFormula {
      [DebuggerNonUserCode]
      get {
        return this._tag == 7;
      }
    }
    
    /// <summary>
    /// Factory for tag 8. It follows the same pattern as NewCalcFormula: the Syntax type is written
    /// out in full to avoid the nested FieldClass.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewFieldClass(global::Vallavan.Syntax.FieldClass item) {
      return new OutlinePropertyOverride.FieldClass(item);
    }
    
    /// <summary>
    /// Checks tag 8 only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsFieldClass {
      [DebuggerNonUserCode]
      get {
        return this._tag == 8;
      }
    }
    
    /// <summary>
    /// Factory for tag 9, the last case. It is the third bool-carrying case, alongside Editable and
    /// Visible.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride NewSharedLayout(bool item) {
      return new OutlinePropertyOverride.SharedLayout(item);
    }
    
    /// <summary>
    /// Checks tag 9 only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsSharedLayout {
      [DebuggerNonUserCode]
      get {
        return this._tag == 9;
      }
    }
    
    /// <summary>
    /// Exposes the raw discriminator, so callers can switch over all cases at once. The values run
    /// from 0 to 9 with no gaps, in the same order as the factories and the CompilationMapping
    /// indexes. A switch that misses a value silently skips that case.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return this._tag;
      }
    }
    
    /// <summary>
    /// Called through the {__DebugDisplay(),nq} expression in the DebuggerDisplay attribute on this
    /// class and on every case class; nq drops the surrounding quotes. It uses the %A structured
    /// format with the + flag and the extra 0.8 specifiers, so the debugger text can differ from
    /// ToString's output.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::System.String>("%+0.8A")).Invoke(this);
    }
    
    /// <summary>
    /// Builds a PrintfFormat for %+A and invokes the resulting function on this value. The output
    /// is F#'s structured print of the case name and its payload. This runs a reflective format on
    /// every call.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Case class for tag 0. Instances come only from NewCaption, because the constructor is
    /// internal. When a debugger expands a Caption, its DebuggerTypeProxy swaps in
    /// CaptionDebugView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.CaptionDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Caption : global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride {
      /// <summary>
      /// Payload storage read by both Item and CaptionDebugView. Internal access lets
      /// CaptionDebugView, a sibling nested type, read it directly, which private would not allow.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;
      
      /// <summary>
      /// Passes tag 0 to the base before storing the string. The DynamicDependency attribute keeps
      /// the base type's fields and properties whenever this constructor survives trimming.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal Caption(string item) : base(0) {
        this.item = item;
      }
      
      /// <summary>
      /// The Field mapping (0, 0) marks this as field 0 of case 0, which lets F# reflection and
      /// printing find the payload. Outside the assembly, this getter is the only way to read the
      /// value.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Case class for tag 1 wrapping an ObsoleteInfo. Cast to it only when IsObsolete is true;
    /// casting any other case throws InvalidCastException.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.ObsoleteDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Obsolete : OutlinePropertyOverride {
      /// <summary>
      /// Holds the ObsoleteInfo exactly as passed to NewObsolete.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ObsoleteInfo item;
      
      /// <summary>
      /// Sets tag 1 through the base first, then stores item. Neither value can change afterwards.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal Obsolete(ObsoleteInfo item) : base(1) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (1, 0): case 1, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public ObsoleteInfo Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Case class for tag 2 holding a bool. Because the payload is a value type, Item can never be
    /// null, unlike the string, list and object cases.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.EditableDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Editable : OutlinePropertyOverride {
      /// <summary>
      /// The stored flag, read by Item and EditableDebugView.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly bool item;
      
      /// <summary>
      /// Fixes tag 2; true and false both produce an Editable case.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal Editable(bool item) : base(2) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (2, 0): case 2, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public bool Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Case class for tag 3. It has the same shape as Editable, so only the runtime type and the
    /// tag separate them, and a switch on Tag must list 2 and 3 separately.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.VisibleDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Visible : OutlinePropertyOverride {
      /// <summary>
      /// The visibility flag, set once in the constructor.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly bool item;
      
      /// <summary>
      /// Fixes tag 3 before storing the flag.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal Visible(bool item) : base(3) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (3, 0): case 3, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public bool Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Case class for tag 4 holding a string. Like Caption and TableRelation, the string may be
    /// null, because no constructor checks it.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.ImportanceDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Importance : OutlinePropertyOverride {
      /// <summary>
      /// Stored text, possibly null or empty.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;
      
      /// <summary>
      /// Fixes tag 4.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal Importance(string item) : base(4) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (4, 0): case 4, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public string Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Case class for tag 5 holding an FSharpList&lt;string&gt;. From C#, the list can be walked
    /// with foreach because it implements IEnumerable&lt;string&gt;, and its Length property gives
    /// the count.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.OptionMembersDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class OptionMembers : OutlinePropertyOverride {
      /// <summary>
      /// The list reference is shared, not copied. That cannot cause aliasing surprises, because F#
      /// lists are immutable.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<string> item;
      
      /// <summary>
      /// Fixes tag 5; an empty list is accepted.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal OptionMembers(FSharpList<string> item) : base(5) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (5, 0): case 5, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public FSharpList<string> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Case class for tag 6 holding the relation as an unparsed string.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.TableRelationDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class TableRelation : OutlinePropertyOverride {
      /// <summary>
      /// Stored relation text, with no validation at construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;
      
      /// <summary>
      /// Fixes tag 6.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal TableRelation(string item) : base(6) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (6, 0): case 6, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public string Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Tag 7. This class name hides Vallavan.Syntax.CalcFormula inside OutlinePropertyOverride, so
    /// the field and the property must use the global-qualified name.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.CalcFormulaDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class CalcFormula : OutlinePropertyOverride {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Syntax.CalcFormula item;
      
      /// <summary>
      /// Fixes tag 7 before storing the syntax value.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal CalcFormula(global::Vallavan.Syntax.CalcFormula item) : base(7) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (7, 0): case 7, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public global::Vallavan.Syntax.CalcFormula Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Tag 8. The same name clash as CalcFormula applies, this time with
    /// Vallavan.Syntax.FieldClass.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.FieldClassDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class FieldClass : OutlinePropertyOverride {
      /// <summary>
      /// Holds the Vallavan.Syntax.FieldClass value passed to NewFieldClass.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Syntax.FieldClass item;
      
      /// <summary>
      /// Fixes tag 8 before storing the value.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal FieldClass(global::Vallavan.Syntax.FieldClass item) : base(8) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (8, 0): case 8, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public global::Vallavan.Syntax.FieldClass Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Case class for tag 9, the highest tag, so Tag never exceeds 9 for values built by the
    /// factories.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(OutlinePropertyOverride.SharedLayoutDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class SharedLayout : OutlinePropertyOverride {
      /// <summary>
      /// The stored flag for this case.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly bool item;
      
      /// <summary>
      /// Fixes tag 9.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      internal SharedLayout(bool item) : base(9) {
        this.item = item;
      }
      
      /// <summary>
      /// Field mapping (9, 0): case 9, field 0.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public bool Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for Caption. When a Caption is expanded, the debugger shows this object's
    /// public members instead, so the user sees only Item.
    /// </summary>
    [SpecialName]
    internal class CaptionDebugView {
      /// <summary>
      /// The inspected case. It is hidden so that the expanded view lists only Item and not the
      /// wrapped object as well.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Caption _obj;
      
      /// <summary>
      /// The debugger calls this with the value being inspected. The parameter type must be Caption
      /// to match the DebuggerTypeProxy on that class.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public CaptionDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Caption obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Reads the case's internal field directly, and carries the same Field mapping as
      /// Caption.Item.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for Obsolete. It has the same structure as CaptionDebugView, with an
    /// ObsoleteInfo payload.
    /// </summary>
    [SpecialName]
    internal class ObsoleteDebugView {
      /// <summary>
      /// Hidden reference to the inspected Obsolete value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Obsolete _obj;
      
      /// <summary>
      /// Receives the Obsolete value from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public ObsoleteDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Obsolete obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors Obsolete.Item, mapping (1, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public ObsoleteInfo Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for Editable, exposing only the flag.
    /// </summary>
    [SpecialName]
    internal class EditableDebugView {
      /// <summary>
      /// Hidden reference to the inspected Editable value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Editable _obj;
      
      /// <summary>
      /// Receives the Editable value from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public EditableDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Editable obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors Editable.Item, mapping (2, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public bool Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for Visible, exposing only the flag.
    /// </summary>
    [SpecialName]
    internal class VisibleDebugView {
      /// <summary>
      /// Hidden reference to the inspected Visible value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Visible _obj;
      
      /// <summary>
      /// Receives the Visible value from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public VisibleDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Visible obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors Visible.Item, mapping (3, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public bool Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for Importance, exposing only the string.
    /// </summary>
    [SpecialName]
    internal class ImportanceDebugView {
      /// <summary>
      /// Hidden reference to the inspected Importance value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Importance _obj;
      
      /// <summary>
      /// Receives the Importance value from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public ImportanceDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.Importance obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors Importance.Item, mapping (4, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public string Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for OptionMembers. The debugger can expand its Item to list the strings.
    /// </summary>
    [SpecialName]
    internal class OptionMembersDebugView {
      /// <summary>
      /// Hidden reference to the inspected OptionMembers value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.OptionMembers _obj;
      
      /// <summary>
      /// Receives the OptionMembers value from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public OptionMembersDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.OptionMembers obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors OptionMembers.Item, mapping (5, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public FSharpList<string> Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for TableRelation, exposing only the relation text.
    /// </summary>
    [SpecialName]
    internal class TableRelationDebugView {
      /// <summary>
      /// Hidden reference to the inspected TableRelation value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.TableRelation _obj;
      
      /// <summary>
      /// Receives the TableRelation value from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public TableRelationDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.TableRelation obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors TableRelation.Item, mapping (6, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public string Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for the CalcFormula case. Its Item type is written with global:: because
    /// CalcFormula here would name the nested case class.
    /// </summary>
    [SpecialName]
    internal class CalcFormulaDebugView {
      /// <summary>
      /// Hidden reference to the inspected CalcFormula case.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.CalcFormula _obj;
      
      /// <summary>
      /// Receives the CalcFormula case from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public CalcFormulaDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.CalcFormula obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors CalcFormula.Item, mapping (7, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public global::Vallavan.Syntax.CalcFormula Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for the FieldClass case. It uses global:: for the same reason as
    /// CalcFormulaDebugView.
    /// </summary>
    [SpecialName]
    internal class FieldClassDebugView {
      /// <summary>
      /// Hidden reference to the inspected FieldClass case.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.FieldClass _obj;
      
      /// <summary>
      /// Receives the FieldClass case from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public FieldClassDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.FieldClass obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors FieldClass.Item, mapping (8, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public global::Vallavan.Syntax.FieldClass Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for SharedLayout, the last of the ten views.
    /// </summary>
    [SpecialName]
    internal class SharedLayoutDebugView {
      /// <summary>
      /// Hidden reference to the inspected SharedLayout value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.SharedLayout _obj;
      
      /// <summary>
      /// Receives the SharedLayout value from the debugger.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride))]
      [DebuggerNonUserCode]
      public SharedLayoutDebugView(global::Vallavan.Services.WorkspaceQuery.OutlinePropertyOverride.SharedLayout obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Mirrors SharedLayout.Item, mapping (9, 0).
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public bool Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
  }
}
