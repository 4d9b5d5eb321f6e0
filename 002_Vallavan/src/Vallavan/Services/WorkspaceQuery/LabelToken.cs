/*
 * Models one token of a label as a closed set of five cases, identified by an integer tag from 0
 * to 4: Literal holds a string; Placeholder, DialogField and ProgressIndicator each hold a text
 * and an index; LineBreak holds nothing and is one shared instance. Callers build cases through
 * the static New* factories or the LineBreak property, and test them with the Is* properties,
 * which read the tag set in the base constructor. Ordering compares tags first and hands same-tag
 * pairs to Analysis.LabelTokenOps. Equality and hashing go to the same helper class. Nested
 * debug-view classes expose each case's fields to the debugger.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

[Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay(@"{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public class LabelToken : IEquatable<LabelToken>, global::System.Collections.IStructuralEquatable, global::System.IComparable<LabelToken>, global::System.IComparable, global::System.Collections.IStructuralComparable {
  /// <summary>
  /// Case number, written once by the constructor and never changed. The Is* properties and the
  /// first step of CompareTo read this value, so a case's position in the sort order is fixed by
  /// its number.
  /// </summary>
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal readonly int _tag;

  /// <summary>
  /// The no-data case with tag 4 is created once here. LineBreak returns it on every access, so
  /// every line break is the same reference.
  /// </summary>
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static readonly global::Vallavan.Services.WorkspaceQuery.LabelToken _unique_LineBreak = new global::Vallavan.Services.WorkspaceQuery.LabelToken(4);

  /// <summary>
  /// Internal, so code outside the assembly cannot make a token with an arbitrary tag. Each case
  /// class calls it with its own fixed tag. DynamicDependency keeps this type's fields and
  /// properties from being removed by trimming.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
  [DebuggerNonUserCode]
  internal LabelToken(int _tag) => this._tag = _tag;

  /// <summary>
  /// Tag 0. The string is stored as given, with no null or empty check.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
  [DebuggerNonUserCode]
  public static global::Vallavan.Services.WorkspaceQuery.LabelToken NewLiteral(string item) => new global::Vallavan.Services.WorkspaceQuery.LabelToken.Literal(item);

  /// <summary>
  /// Tests the tag rather than the runtime type. The result stays consistent only while Literal
  /// keeps passing 0 to the base constructor.
  /// </summary>
  [DebuggerNonUserCode]
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsLiteral {
    [DebuggerNonUserCode]
    get => this.Tag == 0;
  }

  /// <summary>
  /// Tag 1. Text and index are stored unchecked, so a negative or out-of-range index is kept as it
  /// is.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
  [DebuggerNonUserCode]
  public static global::Vallavan.Services.WorkspaceQuery.LabelToken NewPlaceholder(string _text, int _index) => new global::Vallavan.Services.WorkspaceQuery.LabelToken.Placeholder(_text, _index);

  [DebuggerNonUserCode]
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsPlaceholder {
    [DebuggerNonUserCode]
    get => this.Tag == 1;
  }

  /// <summary>
  /// Tag 2, with the same field shape as Placeholder. A DialogField and a Placeholder with
  /// identical text and index still compare as different, because their tags differ.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
  [DebuggerNonUserCode]
  public static global::Vallavan.Services.WorkspaceQuery.LabelToken NewDialogField(string _text, int _index) => new global::Vallavan.Services.WorkspaceQuery.LabelToken.DialogField(_text, _index);

  [DebuggerNonUserCode]
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsDialogField {
    [DebuggerNonUserCode]
    get => this.Tag == 2;
  }

  /// <summary>
  /// Tag 3. ProgressIndicator is the last case that carries data, so it sorts after every other
  /// data case.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
  [DebuggerNonUserCode]
  public static global::Vallavan.Services.WorkspaceQuery.LabelToken NewProgressIndicator(string _text, int _index) => new global::Vallavan.Services.WorkspaceQuery.LabelToken.ProgressIndicator(_text, _index);

  [DebuggerNonUserCode]
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsProgressIndicator {
    [DebuggerNonUserCode]
    get => this.Tag == 3;
  }

  /// <summary>
  /// Returns the shared instance rather than allocating one. There is no NewLineBreak factory,
  /// because the case has no fields.
  /// </summary>
  [DebuggerNonUserCode]
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public static global::Vallavan.Services.WorkspaceQuery.LabelToken LineBreak {
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    get => global::Vallavan.Services.WorkspaceQuery.LabelToken._unique_LineBreak;
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsLineBreak {
    [DebuggerNonUserCode]
    get => this.Tag == 4;
  }

  /// <summary>
  /// Number of the case, from 0 (Literal) to 4 (LineBreak). Code can switch on this instead of
  /// testing types.
  /// </summary>
  [DebuggerNonUserCode]
  [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public int Tag {
    [DebuggerNonUserCode]
    get => this._tag;
  }

  /// <summary>
  /// Debugger text for the token, built with FSharp.Core's printf structured formatting.
  /// </summary>
  [SpecialName]
  [DebuggerNonUserCode]
  internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.LabelToken, string>>((PrintfFormat<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.LabelToken, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.LabelToken, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

  /// <summary>
  /// Formats the token with FSharp.Core's structured "%+A" format, so the output follows that
  /// library's layout rules rather than a custom one.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.LabelToken, string>>((PrintfFormat<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.LabelToken, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.LabelToken, string>, Unit, string, string, global::Vallavan.Services.WorkspaceQuery.LabelToken>("%+A")).Invoke(this);

  /// <summary>
  /// Orders by tag first. The tag difference is returned as is, so it can be any magnitude, not
  /// just -1 or 1. For example, Placeholder (1) against ProgressIndicator (3) gives 1 - 3 = -2.
  /// Tokens with the same tag go to CompareTokens. A null argument gives 1, so a null sorts before
  /// any token.
  /// </summary>
  public int CompareTo(global::Vallavan.Services.WorkspaceQuery.LabelToken obj) => this == null ? (obj != null ? -1 : 0) : obj != null ? this._tag != obj._tag ? this._tag - obj._tag : global::Analysis.LabelTokenOps.CompareTokens(this, obj, null) : 1;

  /// <summary>
  /// Casts without a type check, so an argument that is not a LabelToken throws
  /// InvalidCastException. A null argument casts to null and reaches the null branch above.
  /// </summary>
  public int CompareTo(object obj) => this.CompareTo((global::Vallavan.Services.WorkspaceQuery.LabelToken)obj);

  /// <summary>
  /// Same tag-first ordering as the typed CompareTo, but same-tag pairs go to CompareTokensOrdinal.
  /// The given comparer is not passed on; null is handed as the third argument.
  /// </summary>
  public int CompareTo(object obj, global::System.Collections.IComparer comp) {
    global::Vallavan.Services.WorkspaceQuery.LabelToken obj1 = (global::Vallavan.Services.WorkspaceQuery.LabelToken)obj;
    return this == null ? ((global::Vallavan.Services.WorkspaceQuery.LabelToken)obj != null ? -1 : 0) : (global::Vallavan.Services.WorkspaceQuery.LabelToken)obj != null ? this._tag != obj1._tag ? this._tag - obj1._tag : global::Analysis.LabelTokenOps.CompareTokensOrdinal(this, obj1, null) : 1;
  }

  /// <summary>
  /// Hashing is done entirely by GetTokenHashCode. By the .NET contract, tokens that Equals treats
  /// as equal must get equal hashes, so a change to either helper must keep them in step.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp) => this == null ? 0 : global::Analysis.LabelTokenOps.GetTokenHashCode(this, null);

  /// <summary>
  /// Sealed so no case class can replace the hash. It goes through the comparer overload, which
  /// computes the same value.
  /// </summary>
  public sealed override int GetHashCode() => this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

  /// <summary>
  /// Structural equality through TokenEquals. A null argument gives false. The comparer is not
  /// forwarded to the helper.
  /// </summary>
  public bool Equals(global::Vallavan.Services.WorkspaceQuery.LabelToken obj, global::System.Collections.IEqualityComparer comp) => this == null ? obj == null : obj != null && global::Analysis.LabelTokenOps.TokenEquals(this, obj, null);

  /// <summary>
  /// Returns false for null or for any object that is not a LabelToken, because the pattern match
  /// fails in both cases. Otherwise it defers to the typed overload above.
  /// </summary>
  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
    global::Vallavan.Services.WorkspaceQuery.LabelToken sourceThis = this;
    return obj is global::Vallavan.Services.WorkspaceQuery.LabelToken ndLabelToken && sourceThis.Equals(ndLabelToken, comp);
  }

  /// <summary>
  /// Typed equality uses TokenValueEquals, a different helper from the comparer overload. The two
  /// paths agree only as far as those helpers agree.
  /// </summary>
  public bool Equals(global::Vallavan.Services.WorkspaceQuery.LabelToken obj) => this == null ? obj == null : obj != null && global::Analysis.LabelTokenOps.TokenValueEquals(this, obj, null);

  /// <summary>
  /// Sealed, and routes to the typed Equals, so every case shares one equality path. Non-LabelToken
  /// arguments and null give false.
  /// </summary>
  public sealed override bool Equals(object obj) => obj is global::Vallavan.Services.WorkspaceQuery.LabelToken ndLabelToken && this.Equals(ndLabelToken);

  /// <summary>
  /// Case with tag 0, holding one string. Its constructor is internal, so NewLiteral is the way to
  /// make one from outside the assembly.
  /// </summary>
  [Serializable]
  [SpecialName]
  [DebuggerTypeProxy(typeof (global::Vallavan.Services.WorkspaceQuery.LabelToken.LiteralDebugView))]
  [DebuggerDisplay(@"{__DebugDisplay(),nq}")]
  public class Literal : global::Vallavan.Services.WorkspaceQuery.LabelToken {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string item;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    internal Literal(string item) : base(0) => this.item = item;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public string Item {
      [DebuggerNonUserCode]
      get => this.item;
    }
  }

  /// <summary>
  /// Case with tag 1, holding a text and an index. Both fields are readonly and set only in the
  /// constructor, so a token cannot change after it is built.
  /// </summary>
  [Serializable]
  [SpecialName]
  [DebuggerTypeProxy(typeof (global::Vallavan.Services.WorkspaceQuery.LabelToken.PlaceholderDebugView))]
  [DebuggerDisplay(@"{__DebugDisplay(),nq}")]
  public class Placeholder : global::Vallavan.Services.WorkspaceQuery.LabelToken {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string _text;
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _index;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    internal Placeholder(string _text, int _index) : base(1) {
      this._text = _text;
      this._index = _index;
    }

    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    public string text {
      [DebuggerNonUserCode]
      get => this._text;
    }

    [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
    [DebuggerNonUserCode]
    public int index {
      [DebuggerNonUserCode]
      get => this._index;
    }
  }

  /// <summary>
  /// Case with tag 2. It has the same text and index shape as Placeholder and differs from it only
  /// by tag.
  /// </summary>
  [Serializable]
  [SpecialName]
  [DebuggerTypeProxy(typeof (global::Vallavan.Services.WorkspaceQuery.LabelToken.DialogFieldDebugView))]
  [DebuggerDisplay(@"{__DebugDisplay(),nq}")]
  public class DialogField : global::Vallavan.Services.WorkspaceQuery.LabelToken {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string _text;
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _index;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    internal DialogField(string _text, int _index) : base(2) {
      this._text = _text;
      this._index = _index;
    }

    [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
    [DebuggerNonUserCode]
    public string text {
      [DebuggerNonUserCode]
      get => this._text;
    }

    [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
    [DebuggerNonUserCode]
    public int index {
      [DebuggerNonUserCode]
      get => this._index;
    }
  }

  /// <summary>
  /// Case with tag 3. It has the same text and index shape as the other two indexed cases.
  /// </summary>
  [Serializable]
  [SpecialName]
  [DebuggerTypeProxy(typeof (global::Vallavan.Services.WorkspaceQuery.LabelToken.ProgressIndicatorDebugView))]
  [DebuggerDisplay(@"{__DebugDisplay(),nq}")]
  public class ProgressIndicator : global::Vallavan.Services.WorkspaceQuery.LabelToken {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string _text;
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _index;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    internal ProgressIndicator(string _text, int _index) : base(3) {
      this._text = _text;
      this._index = _index;
    }

    [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
    [DebuggerNonUserCode]
    public string text {
      [DebuggerNonUserCode]
      get => this._text;
    }

    [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
    [DebuggerNonUserCode]
    public int index {
      [DebuggerNonUserCode]
      get => this._index;
    }
  }

  /// <summary>
  /// Named by DebuggerTypeProxy on Literal, so the debugger shows Item from this view in place of
  /// the raw members. It reads the internal field directly.
  /// </summary>
  [SpecialName]
  internal class LiteralDebugView {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Services.WorkspaceQuery.LabelToken.Literal _obj;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    public LiteralDebugView(global::Vallavan.Services.WorkspaceQuery.LabelToken.Literal obj) => this._obj = obj;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public string Item => this._obj.item;
  }

  /// <summary>
  /// Debugger proxy for Placeholder. It shows text and index, read straight from the case's
  /// internal fields.
  /// </summary>
  [SpecialName]
  internal class PlaceholderDebugView {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Services.WorkspaceQuery.LabelToken.Placeholder _obj;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    public PlaceholderDebugView(global::Vallavan.Services.WorkspaceQuery.LabelToken.Placeholder obj) => this._obj = obj;

    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    public string text => this._obj._text;

    [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
    [DebuggerNonUserCode]
    public int index => this._obj._index;
  }

  /// <summary>
  /// Debugger proxy for DialogField, with the same two fields as the Placeholder view.
  /// </summary>
  [SpecialName]
  internal class DialogFieldDebugView {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Services.WorkspaceQuery.LabelToken.DialogField _obj;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    public DialogFieldDebugView(global::Vallavan.Services.WorkspaceQuery.LabelToken.DialogField obj) => this._obj = obj;

    [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
    [DebuggerNonUserCode]
    public string text => this._obj._text;

    [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
    [DebuggerNonUserCode]
    public int index => this._obj._index;
  }

  /// <summary>
  /// Debugger proxy for ProgressIndicator. It exposes text and index the same way as the other
  /// indexed views.
  /// </summary>
  [SpecialName]
  internal class ProgressIndicatorDebugView {
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Services.WorkspaceQuery.LabelToken.ProgressIndicator _obj;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.LabelToken))]
    [DebuggerNonUserCode]
    public ProgressIndicatorDebugView(global::Vallavan.Services.WorkspaceQuery.LabelToken.ProgressIndicator obj) => this._obj = obj;

    [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
    [DebuggerNonUserCode]
    public string text => this._obj._text;

    [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
    [DebuggerNonUserCode]
    public int index => this._obj._index;
  }
}
