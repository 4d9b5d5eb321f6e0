/*
 * Exposes one block of cases of the nonTerminalId union: the case values carrying tags 101 through
 * 126, whose names cover action changes, page layout, page controls, page actions, page views,
 * analysis views and view changes. Each case has a static property that hands back the object held
 * in its matching _unique_ field rather than building a new one, so no state is created or written
 * here. Each Is property answers by comparing the receiver's Tag with a fixed integer. That
 * integer must stay equal to the index in the same case's CompilationMappingAttribute, because F#
 * reflection reads the attribute while callers of the Is property read the literal. The members
 * are independent, so there is no call order to respect.
 */
namespace Vallavan.Syntax;

using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;


public static partial class Parser {
  public sealed partial class nonTerminalId : IEquatable<nonTerminalId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<nonTerminalId>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    /// <summary>
    /// These attributes recur on every case property below. DebuggerBrowsable Never keeps the
    /// property out of debugger variable windows. DebuggerNonUserCode lets the debugger step over
    /// it. CompilationMappingAttribute with UnionCase and 101 is what FSharp.Core reflection uses
    /// to link this member to union case index 101.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 101)]
    public static nonTerminalId NONTERM_ActionChange {
      // The accessor carries DebuggerNonUserCode of its own. Without it, stepping into a read of
      // NONTERM_ActionChange would stop inside this one-line getter, even though the property is
      // already marked.
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Reads the _unique_NONTERM_ActionChange field instead of constructing a value, so every
        // read returns whatever object that field holds and costs no allocation.
        return _unique_NONTERM_ActionChange;
      }
    }

    /// <summary>
    /// The Is property is hidden from debugger windows in the same way as the case property. This
    /// keeps a watched nonTerminalId from listing one boolean per case.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_ActionChange {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // This is an exact integer comparison on Tag. A value whose Tag is 101 gives true, while a
        // value tagged 102 gives false here and true from IsNONTERM_ConcreteActionChange.
        return this.Tag == 101;
      }
    }

    /// <summary>
    /// Index 102 follows 101 directly. The cases in this block are numbered one after another, so a
    /// case inserted between them would shift every later index and every Is literal with it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 102)]
    public static nonTerminalId NONTERM_ConcreteActionChange {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Returns the object stored for case 102. Callers that compare against this property by
        // reference depend on that field keeping the same instance.
        return _unique_NONTERM_ConcreteActionChange;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_ConcreteActionChange {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Only Tag is consulted, not object identity. Two distinct objects that both report Tag
        // 102 would each make this property true.
        return this.Tag == 102;
      }
    }

    /// <summary>
    /// Case 103 is named with an Opt suffix like several later cases. Its mapping works the same
    /// way as the others: the attribute index and the Is literal below must both be 103.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 103)]
    public static nonTerminalId NONTERM_PageLayoutOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // A plain field read with no checks, so the getter cannot throw and returns in constant
        // time.
        return _unique_NONTERM_PageLayoutOpt;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageLayoutOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // There is no range test, only equality with 103. The neighbouring tags 102 and 104 both
        // fail this check.
        return this.Tag == 103;
      }
    }

    /// <summary>
    /// Case 104 is a Seq case. It comes immediately before case 105, and the two are told apart
    /// only by their tags.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 104)]
    public static nonTerminalId NONTERM_PageControlAreaSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageControlAreaSeq;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageControlAreaSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 104 maps to true and any other tag to false. For example, a value tagged 105 instead
        // satisfies IsNONTERM_PageControlArea.
        return this.Tag == 104;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 105)]
    public static nonTerminalId NONTERM_PageControlArea {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Hands back the stored instance for case 105 without allocation, just like the other case
        // getters in this block.
        return _unique_NONTERM_PageControlArea;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageControlArea {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Worked example: a value tagged 105 gives true here and false from
        // IsNONTERM_PageControlAreaSeq, which checks 104, and from IsNONTERM_PageControlSeq, which
        // checks 106.
        return this.Tag == 105;
      }
    }

    /// <summary>
    /// Case 106 begins a run of control-related cases, 106 through 108. Each keeps its own
    /// attribute index equal to the literal in its Is property.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 106)]
    public static nonTerminalId NONTERM_PageControlSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageControlSeq;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageControlSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Exact match on 106. Because tags are plain integers, comparing them is cheaper than
        // comparing the returned objects structurally.
        return this.Tag == 106;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 107)]
    public static nonTerminalId NONTERM_PageControl {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageControl;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageControl {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // True only for Tag 107. A value tagged 108, whose name carries the Concrete prefix, is a
        // separate case and reports false here.
        return this.Tag == 107;
      }
    }

    /// <summary>
    /// Case 108 has the Concrete prefix, like cases 102, 115 and 125. Each of those is a case of
    /// its own with its own index, not a flag on a neighbouring case.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 108)]
    public static nonTerminalId NONTERM_ConcretePageControl {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_ConcretePageControl;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_ConcretePageControl {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Compares against 108. If this literal were edited without the attribute index above,
        // reflection and this property would disagree about which case a value is.
        return this.Tag == 108;
      }
    }

    /// <summary>
    /// Case 109 opens the page action cases, which run through 115. The index 109 here must match
    /// the literal in IsNONTERM_PageGroupActions.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 109)]
    public static nonTerminalId NONTERM_PageGroupActions {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageGroupActions;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageGroupActions {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Returns true only when Tag is 109. No other member in this block tests 109, so the test
        // is unambiguous within it.
        return this.Tag == 109;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 110)]
    public static nonTerminalId NONTERM_PageActionsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageActionsOpt;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageActionsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 110 identifies the PageActionsOpt case. A value with any other tag, such as 111,
        // gets false.
        return this.Tag == 110;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 111)]
    public static nonTerminalId NONTERM_PageActionAreaSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageActionAreaSeq;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageActionAreaSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // The Seq and singular forms are separate cases: tag 111 is the sequence and tag 112 is
        // the single area, and each Is property accepts exactly one of them.
        return this.Tag == 111;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 112)]
    public static nonTerminalId NONTERM_PageActionArea {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageActionArea;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageActionArea {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Exact match on 112. A value tagged 111 or 113 gives false.
        return this.Tag == 112;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 113)]
    public static nonTerminalId NONTERM_PageActionSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageActionSeq;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageActionSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 113 is the action sequence case. It differs from the single action case, 114, only
        // in its tag.
        return this.Tag == 113;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 114)]
    public static nonTerminalId NONTERM_PageAction {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageAction;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageAction {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // True for Tag 114 alone. The Concrete variant at 115 needs its own check.
        return this.Tag == 114;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 115)]
    public static nonTerminalId NONTERM_ConcretePageAction {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_ConcretePageAction;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_ConcretePageAction {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 115 closes the page action cases. The next case, 116, begins the view-related cases.
        return this.Tag == 115;
      }
    }

    /// <summary>
    /// Case 116 starts the view cases, 116 through 118. Its attribute index and the literal in
    /// IsNONTERM_PageViewsOpt are both 116.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 116)]
    public static nonTerminalId NONTERM_PageViewsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageViewsOpt;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageViewsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Equality with 116. Each Is property in this block accepts exactly one tag, so at most
        // one of them is true for any value.
        return this.Tag == 116;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 117)]
    public static nonTerminalId NONTERM_PageViewList {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageViewList;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageViewList {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 117 marks the list case, which stays distinct from the single view case at 118.
        return this.Tag == 117;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 118)]
    public static nonTerminalId NONTERM_PageView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageView;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // True only for Tag 118. A value tagged 121 is the analysis view case and gives false
        // here.
        return this.Tag == 118;
      }
    }

    /// <summary>
    /// Case 119 begins the analysis view cases, 119 through 121. They mirror the page view cases
    /// 116 through 118 but use their own indices.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 119)]
    public static nonTerminalId NONTERM_AnalysisViewsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_AnalysisViewsOpt;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_AnalysisViewsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Exact match on 119. A value tagged 116 is the page view case of the same shape and
        // reports false.
        return this.Tag == 119;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 120)]
    public static nonTerminalId NONTERM_AnalysisViewList {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_AnalysisViewList;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_AnalysisViewList {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 120 is the analysis view list. The comparison does not depend on which object the
        // case getter returns.
        return this.Tag == 120;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 121)]
    public static nonTerminalId NONTERM_AnalysisView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_AnalysisView;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_AnalysisView {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Returns true for Tag 121 only, the last of the analysis view cases.
        return this.Tag == 121;
      }
    }

    /// <summary>
    /// Case 122 begins the cases whose names refer to page extensions and view changes, which run
    /// up to 126.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 122)]
    public static nonTerminalId NONTERM_PageExtensionViewsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_PageExtensionViewsOpt;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_PageExtensionViewsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Equality with 122. The Opt cases 103, 110, 116, 119, 122 and 126 are separate tags, so
        // each one needs its own check.
        return this.Tag == 122;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 123)]
    public static nonTerminalId NONTERM_ViewChangeSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_ViewChangeSeq;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_ViewChangeSeq {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 123 is the view change sequence. Its singular form is tag 124.
        return this.Tag == 123;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 124)]
    public static nonTerminalId NONTERM_ViewChange {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_ViewChange;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_ViewChange {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // True for Tag 124 alone. The Concrete variant at 125 reports false here.
        return this.Tag == 124;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 125)]
    public static nonTerminalId NONTERM_ConcreteViewChange {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return _unique_NONTERM_ConcreteViewChange;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNONTERM_ConcreteViewChange {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Tag 125 is the highest tag that any Is property in this block tests.
        return this.Tag == 125;
      }
    }

    /// <summary>
    /// Case 126 is the last case property here. Like the rest, it is mapped to its index through
    /// CompilationMappingAttribute, and its value comes from the matching _unique_ field.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 126)]
    public static nonTerminalId NONTERM_PageExtensionAnalysisViewsOpt {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        // Returns the stored instance for case 126. The getter does nothing beyond reading the
        // field.
        return _unique_NONTERM_PageExtensionAnalysisViewsOpt;
      }
    }
  }
}
