/*
 * Defines value wrappers and a small tree type in the shape of F# unions, using FSharp.Core
 * attributes and its structured printer. Three readonly structs each wrap one value: an action
 * change, a view change, or a list of analysis-view changes. Each struct has a static factory, an
 * Item getter and a Tag. ReportDataItemElement is an abstract class with three case subclasses: a
 * shared empty instance, a sequence joining two elements, and a leaf holding a ReportElement.
 * Callers build these values through the New* factories and tell the cases apart with the Is*
 * properties or Tag.
 */
namespace Vallavan.Syntax {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;


  /// <summary>
  /// Single-case wrapper that gives an ActionChange its own type. NoEquality and NoComparison stop
  /// F# code from equating or ordering two wrappers structurally. Being a struct,
  /// default(PageExtensionActions) exists without the factory and holds the default value of
  /// ActionChange.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [NoEquality]
  [NoComparison]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public readonly struct PageExtensionActions {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    internal readonly ActionChange item;

    /// <summary>
    /// Private, so outside the struct a value comes only from NewPageExtensionActions or from
    /// default.
    /// </summary>
    [DebuggerNonUserCode]
    PageExtensionActions(ActionChange item) {
      this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static PageExtensionActions NewPageExtensionActions(ActionChange item) {
      PageExtensionActions a = new PageExtensionActions(item);
      return a;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public ActionChange Item {
      [DebuggerNonUserCode]
      get {
        return item;
      }
    }
    /// <summary>
    /// Always 0, because the union has a single case; a switch on Tag only ever sees that one
    /// value.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return 0;
      }
    }
    /// <summary>
    /// Target of the DebuggerDisplay attribute. It builds a one-argument formatter from the %A
    /// pattern and applies it to this value, so the debugger shows the wrapped change structurally
    /// rather than as a type name.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageExtensionActions, string>>(new PrintfFormat<FSharpFunc<PageExtensionActions, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses the same FSharp.Core %A printer with the + flag, so the text matches what F# printing
    /// of the value would produce.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageExtensionActions, string>>(new PrintfFormat<FSharpFunc<PageExtensionActions, string>, Unit, string, string, PageExtensionActions>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Same single-case shape as PageExtensionActions, wrapping a ViewChange instead; its Tag is
  /// likewise always 0.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [NoEquality]
  [NoComparison]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public readonly struct PageExtensionViews {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    internal readonly ViewChange item;

    [DebuggerNonUserCode]
    PageExtensionViews(ViewChange item) {
      this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static PageExtensionViews NewPageExtensionViews(ViewChange item) {
      PageExtensionViews a = new PageExtensionViews(item);
      return a;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public ViewChange Item {
      [DebuggerNonUserCode]
      get {
        return item;
      }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return 0;
      }
    }
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageExtensionViews, string>>(new PrintfFormat<FSharpFunc<PageExtensionViews, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageExtensionViews, string>>(new PrintfFormat<FSharpFunc<PageExtensionViews, string>, Unit, string, string, PageExtensionViews>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Wraps a whole FSharpList of analysis-view changes rather than a single change, so one value
  /// carries zero or more of them; an empty list is a valid item.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [NoEquality]
  [NoComparison]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public readonly struct PageExtensionAnalysisViews {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    internal readonly FSharpList<AnalysisViewChange> item;

    [DebuggerNonUserCode]
    PageExtensionAnalysisViews(FSharpList<AnalysisViewChange> item) {
      this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static PageExtensionAnalysisViews NewPageExtensionAnalysisViews(FSharpList<AnalysisViewChange> item) {
      PageExtensionAnalysisViews a = new PageExtensionAnalysisViews(item);
      return a;
    }

    /// <summary>
    /// Returns the stored list itself; F# lists are immutable, so callers cannot alter what the
    /// wrapper holds through this getter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public FSharpList<AnalysisViewChange> Item {
      [DebuggerNonUserCode]
      get {
        return item;
      }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return 0;
      }
    }
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageExtensionAnalysisViews, string>>(new PrintfFormat<FSharpFunc<PageExtensionAnalysisViews, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageExtensionAnalysisViews, string>>(new PrintfFormat<FSharpFunc<PageExtensionAnalysisViews, string>, Unit, string, string, PageExtensionAnalysisViews>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Three-case union: Empty (tag 0), a Sequence of two elements (tag 1), and a wrapped
  /// ReportElement (tag 2). A Sequence's two halves are themselves ReportDataItemElement values, so
  /// nesting builds a binary tree whose leaves are Empty or ReportElement cases. The constructor is
  /// internal, so only this assembly can add subclasses.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [NoEquality]
  [NoComparison]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class ReportDataItemElement {
    /// <summary>
    /// Single shared Empty object, created once when the type initializes. The
    /// ReportDataItemElementEmpty property hands out this same object every time, so empty values
    /// cost no allocation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportDataItemElement _unique_ReportDataItemElementEmpty = (ReportDataItemElement)new ReportDataItemElement._ReportDataItemElementEmpty();

    /// <summary>
    /// Tells the IL trimmer to keep this class's fields, properties and nested case types, which
    /// the reflection-based %A printer reads at run time.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDataItemElement))]
    [DebuggerNonUserCode]
    internal ReportDataItemElement() {
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ReportDataItemElement ReportDataItemElementEmpty {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      get {
        return ReportDataItemElement._unique_ReportDataItemElementEmpty;
      }
    }
    /// <summary>
    /// Tests the runtime type rather than identity with the shared instance, so any
    /// _ReportDataItemElementEmpty object counts as empty.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItemElementEmpty {
      [DebuggerNonUserCode]
      get {
        return (object)this is ReportDataItemElement._ReportDataItemElementEmpty;
      }
    }
    /// <summary>
    /// Joins two elements into one, and either half may itself be a sequence or empty. For example,
    /// passing (a, NewReportDataItemElementSequence((b, ReportDataItemElementEmpty))) nests a and b
    /// in a right-leaning chain that ends in Empty.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static ReportDataItemElement NewReportDataItemElementSequence(
      ValueTuple<ReportDataItemElement, ReportDataItemElement> item
    ) {
      return (ReportDataItemElement)new ReportDataItemElement.ReportDataItemElementSequence(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItemElementSequence {
      [DebuggerNonUserCode]
      get {
        return (object)this is ReportDataItemElement.ReportDataItemElementSequence;
      }
    }
    /// <summary>
    /// Leaf case. The factory and Is property are named after ReportDataItemElement, but the object
    /// they create or test is a ReportElementCase.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static ReportDataItemElement NewReportDataItemElement(ReportElement item) {
      return (ReportDataItemElement)new ReportDataItemElement.ReportElementCase(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItemElement {
      [DebuggerNonUserCode]
      get {
        return (object)this is ReportDataItemElement.ReportElementCase;
      }
    }
    /// <summary>
    /// Derives the case number from the runtime type: a ReportElementCase gives 2, a
    /// ReportDataItemElementSequence gives 1, and anything else falls through to 0, the Empty case.
    /// For example, the shared empty instance fails both type tests and returns 0. These numbers
    /// match the UnionCase indices on the factories.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        if (this is ReportDataItemElement.ReportElementCase) {
          return 2;
        }
        bool flag = this is ReportDataItemElement.ReportDataItemElementSequence;
        return flag ? 1 : 0;
      }
    }

    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportDataItemElement, string>>(new PrintfFormat<FSharpFunc<ReportDataItemElement, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportDataItemElement, string>>(new PrintfFormat<FSharpFunc<ReportDataItemElement, string>, Unit, string, string, ReportDataItemElement>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Same type test as IsReportDataItemElementEmpty under a shorter name; both return true for
    /// exactly the same values.
    /// </summary>
    public bool IsEmpty {
      get {
        return this is ReportDataItemElement._ReportDataItemElementEmpty;
      }
    }
    /// <summary>
    /// Empty case class. It carries no data and is internal, so code outside the assembly reaches
    /// it only through the shared instance.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ReportDataItemElement.EmptyDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _ReportDataItemElementEmpty : ReportDataItemElement {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDataItemElement))]
      [DebuggerNonUserCode]
      internal _ReportDataItemElementEmpty()
        : base() {
      }
    }

    /// <summary>
    /// Sequence case. It is public so callers can downcast and read Item after checking
    /// IsReportDataItemElementSequence or Tag == 1.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ReportDataItemElement.SequenceDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ReportDataItemElementSequence : ReportDataItemElement {
      /// <summary>
      /// Held as a ValueTuple, a struct, so the pair is stored inside the case object rather than
      /// in a separate allocation.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ValueTuple<ReportDataItemElement, ReportDataItemElement> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDataItemElement))]
      [DebuggerNonUserCode]
      internal ReportDataItemElementSequence(
        ValueTuple<ReportDataItemElement, ReportDataItemElement> item
      )
        : base() {
        this.item = item;
      }

      /// <summary>
      /// Field index (1, 0) marks this as the first field of union case 1, matching the UnionCase
      /// index on NewReportDataItemElementSequence.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public ValueTuple<ReportDataItemElement, ReportDataItemElement> Item {
        [DebuggerNonUserCode]
        get {
          return item;
        }
      }
    }

    /// <summary>
    /// Leaf case holding one ReportElement. It is public so callers can downcast to it after
    /// IsReportDataItemElement or Tag == 2.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ReportDataItemElement.ElementDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ReportElementCase : ReportDataItemElement {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ReportElement item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDataItemElement))]
      [DebuggerNonUserCode]
      internal ReportElementCase(ReportElement item)
        : base() {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public ReportElement Item {
        [DebuggerNonUserCode]
        get {
          return item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for the empty case. It keeps the object but exposes no browsable members, so
    /// the debugger shows no children.
    /// </summary>
    [SpecialName]
    internal class EmptyDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ReportDataItemElement._ReportDataItemElementEmpty _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDataItemElement))]
      [DebuggerNonUserCode]
      public EmptyDebugView(ReportDataItemElement._ReportDataItemElementEmpty obj) {
        this._obj = obj;
      }
    }

    [SpecialName]
    internal class SequenceDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ReportDataItemElement.ReportDataItemElementSequence _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDataItemElement))]
      [DebuggerNonUserCode]
      public SequenceDebugView(ReportDataItemElement.ReportDataItemElementSequence obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public ValueTuple<ReportDataItemElement, ReportDataItemElement> Item {
        [DebuggerNonUserCode]
        get {
          // Reads the case's internal field directly, which is allowed because this proxy and the
          // case class are both nested in ReportDataItemElement.
          return _obj.item;
        }
      }
    }

    [SpecialName]
    internal class ElementDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ReportDataItemElement.ReportElementCase _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDataItemElement))]
      [DebuggerNonUserCode]
      public ElementDebugView(ReportDataItemElement.ReportElementCase obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public ReportElement Item {
        [DebuggerNonUserCode]
        get {
          return _obj.item;
        }
      }
    }
  }
}
