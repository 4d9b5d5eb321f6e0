/*
 * Defines a reachability query as a tree of expressions and gives it and its result items a
 * structural equality, hash and ordering. A Leaf pairs one Prism Path URI with a flow direction;
 * And and Or each hold a list of child expressions; Not wraps exactly one child. Each case stores
 * a fixed integer tag, and the Is* properties, GetHashCode and CompareTo all switch on that tag.
 * CompareResultItems and CompareResultItemsWith order result items field by field. ChildEvaluator
 * holds a per-expression evaluator together with a list of children, typed as a deferred async
 * step that yields a list of int-to-int maps or an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using ModelContextProtocol.Protocol;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services;
using Vallavan.Services.ModelContextProtocol.Data;
namespace Vallavan.Services.ModelContextProtocol.Tools {
  public static partial class ReachabilityMcpData {
    /// <summary>
    /// Orders two result items lexicographically: kind, then name, then distance, then prismPath,
    /// then isMinimal. Each stage returns at the first nonzero result, so a later field only breaks
    /// ties left by the earlier ones. For example, items of equal kind and name with distances 2
    /// and 7 return -1 at the distance stage, and their paths are never compared. Option-typed
    /// fields use the F# generic comparer.
    /// </summary>
    internal static int CompareResultItems(ReachabilityMcpData.ResultItem @this, ReachabilityMcpData.ResultItem obj, global::Microsoft.FSharp.Core.Unit unitVar) {
      int num;
      ReachabilityMcpData.ResultKind kind = @this.kind;
      ReachabilityMcpData.ResultKind otherKind = obj.kind;
      // Three-way comparison of the kinds, giving exactly -1, 0 or 1; for example, a larger kind
      // on the left yields 1.
      num = ((kind <= otherKind) ? ((kind >= otherKind) ? 0 : (-1)) : 1);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      // Ordinal, culture-insensitive comparison of the names, so "B" sorts before "a" by character
      // code. The magnitude of this result isn't fixed at 1, so callers of this method should test
      // only its sign.
      int num2 = global::System.String.CompareOrdinal(@this.name, obj.name);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3;
      int distance = @this.distance;
      int otherDistance = obj.distance;
      // Distances are compared rather than subtracted, so the result stays correct even at
      // int.MinValue or int.MaxValue, where subtraction would overflow. For example, distances 3
      // and 5 give -1.
      num3 = ((distance <= otherDistance) ? ((distance >= otherDistance) ? 0 : (-1)) : 1);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      // F# option comparison: None sorts before any Some, and two Some values compare their
      // strings.
      int num4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.prismPath, obj.prismPath);
      if (num4 < 0) {
        return num4;
      }
      if (num4 > 0) {
        return num4;
      }
      // Last tiebreak on the optional flag, giving the order None, then Some false, then Some
      // true; a 0 here means all five fields matched.
      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<bool>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.isMinimal, obj.isMinimal);
    }

    /// <summary>
    /// Follows the same field order and tie-breaking as CompareResultItems, but the two
    /// option-typed fields use the supplied comparer instead of the default generic comparer. Kind,
    /// name and distance ignore comp, so a custom comparer can only change the order among items
    /// whose first three fields match.
    /// </summary>
    internal static int CompareResultItemsWith(global::System.Collections.IComparer comp, ReachabilityMcpData.ResultItem @this, ReachabilityMcpData.ResultItem objTemp, global::Microsoft.FSharp.Core.Unit unitVar) {
      int num;
      ReachabilityMcpData.ResultKind kind = @this.kind;
      ReachabilityMcpData.ResultKind otherKind = objTemp.kind;
      num = ((kind <= otherKind) ? ((kind >= otherKind) ? 0 : (-1)) : 1);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      int num2 = global::System.String.CompareOrdinal(@this.name, objTemp.name);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3;
      int distance = @this.distance;
      int otherDistance = objTemp.distance;
      num3 = ((distance <= otherDistance) ? ((distance >= otherDistance) ? 0 : (-1)) : 1);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      // Unlike CompareResultItems, this stage passes the caller's comparer down to the optional
      // path comparison.
      int num4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.prismPath, objTemp.prismPath);
      if (num4 < 0) {
        return num4;
      }
      if (num4 > 0) {
        return num4;
      }
      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<bool>>(comp, @this.isMinimal, objTemp.isMinimal);
    }

    [global::System.Serializable]
    [global::System.ComponentModel.DescriptionAttribute("A leaf reachability query, or a boolean combinator over nested expressions. 'leaf'" +
    " evaluates reachability to (\'in\') or from (\'out\') a single target Prism Path — th" +
    "e same target/direction pair find_flows accepts. \'and\'/\'or\' combine children by " +
    "set intersection/union; \'not\' is only valid as a direct child of an \'and\' with a" +
    "t least one non-\'not\' sibling.")]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Vallavan.Services.ModelContextProtocol.Data.McpData.DuPrismPathFieldAttribute("leaf", "prismPathUri")]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::System.Text.Json.Serialization.JsonConverterAttribute(typeof(ReachabilityMcpData.ReachabilityExprJsonConverter))]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract partial class ReachabilityExpr : global::System.IEquatable<ReachabilityMcpData.ReachabilityExpr>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ReachabilityMcpData.ReachabilityExpr>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// Case discriminator fixed at construction: 0 for Leaf, 1 for And, 2 for Or and 3 for Not.
      /// Tag, the Is* properties, the hash switch and CompareTo all read it, so each case must keep
      /// a distinct value matching its subclass.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Internal, so only the nested case classes, through their base(n) calls, can create
      /// instances. The DynamicDependency attribute keeps this type's fields, properties and nested
      /// types through trimming, because %A printing reads them by reflection.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes, typeof(ReachabilityMcpData.ReachabilityExpr))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReachabilityExpr(int _tag) {
        this._tag = _tag;
      }

      /// <summary>
      /// Factory for case 0. It stores the URI and direction as given; nothing here checks the
      /// URI's form or rejects null.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.ComponentModel.DescriptionAttribute("Evaluates reachability to (\'in\') or from (\'out\') this leaf\'s own target, exactly as in" +
      " find_flows — never relative to the candidate nodes being matched. To ask \'which" +
      " nodes CAN REACH this target\', use direction=\'in\'. Worked example: mcp://tools/" +
      "guide/find_reachability_set.")]
      public static ReachabilityMcpData.ReachabilityExpr NewLeaf(string _prismPathUri, FlowMcpData.FlowDirection _direction) {
        return new ReachabilityMcpData.ReachabilityExpr.Leaf(_prismPathUri, _direction);
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsLeaf {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this.Tag == 0;
        }
      }

      /// <summary>
      /// Factory for case 1. The list is stored as passed, so an empty list or a list made only of
      /// Not children is accepted at construction time.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.ComponentModel.DescriptionAttribute("Intersection of all child expressions\' node sets. Must contain at least one non-\'no" +
      "t\' child.")]
      public static ReachabilityMcpData.ReachabilityExpr NewAnd(FSharpList<ReachabilityMcpData.ReachabilityExpr> _children) {
        return new ReachabilityMcpData.ReachabilityExpr.And(_children);
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsAnd {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this.Tag == 1;
        }
      }

      /// <summary>
      /// Factory for case 2. Like NewAnd, it stores the children list without checking its length
      /// or contents.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.ComponentModel.DescriptionAttribute("Union of all child expressions\' node sets.")]
      public static ReachabilityMcpData.ReachabilityExpr NewOr(FSharpList<ReachabilityMcpData.ReachabilityExpr> _children) {
        return new ReachabilityMcpData.ReachabilityExpr.Or(_children);
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsOr {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this.Tag == 2;
        }
      }

      /// <summary>
      /// Factory for case 3. It accepts any child and any position in the tree; nothing here checks
      /// that the Not ends up directly under an And.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.ComponentModel.DescriptionAttribute("Complement of the child expression\'s node set, relative to its \'and\' siblings. Only va" +
      "lid as a direct child of an \'and\' node.")]
      public static ReachabilityMcpData.ReachabilityExpr NewNot(ReachabilityMcpData.ReachabilityExpr _child) {
        return new ReachabilityMcpData.ReachabilityExpr.Not(_child);
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsNot {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this.Tag == 3;
        }
      }

      /// <summary>
      /// The raw case number from _tag (0 to 3). CompareTo uses it to order expressions of
      /// different cases.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int Tag {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this._tag;
        }
      }

      /// <summary>
      /// Text shown by the DebuggerDisplay attribute, produced by F# structured printing with the
      /// "%+0.8A" format.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialNameAttribute]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal object __DebugDisplay() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ReachabilityMcpData.ReachabilityExpr, string>>((global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ReachabilityMcpData.ReachabilityExpr, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ReachabilityMcpData.ReachabilityExpr, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
      }

      /// <summary>
      /// Renders the whole tree with F# "%+A" structured printing, including nested children and
      /// field names.
      /// </summary>
      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ReachabilityMcpData.ReachabilityExpr, string>>((global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ReachabilityMcpData.ReachabilityExpr, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ReachabilityMcpData.ReachabilityExpr, string>, global::Microsoft.FSharp.Core.Unit, string, string, ReachabilityMcpData.ReachabilityExpr>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Non-null sorts after null. Expressions of different cases order by tag difference, so a
      /// Leaf against an Or returns 0 - 2 = -2, and only the sign is meaningful. Same-case pairs go
      /// to CompareExprs for a field-level comparison.
      /// </summary>
      public int CompareTo(ReachabilityMcpData.ReachabilityExpr obj) {
        if (this == null) {
          if (obj == null) {
            return 0;
          }
          return -1;
        }
        if (obj == null) {
          return 1;
        }
        int tag = this._tag;
        int tag2 = obj._tag;
        if (tag == tag2) {
          return ReachabilityMcpData.CompareExprs(this, obj, null);
        }
        // Because this is a difference rather than -1 or 1, a Leaf against a Not returns -3.
        return tag - tag2;
      }

      /// <summary>
      /// The cast throws InvalidCastException for a non-expression argument. A null argument passes
      /// the cast and returns 1 through the typed overload.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((ReachabilityMcpData.ReachabilityExpr)obj);
      }

      /// <summary>
      /// Structural hash: each case seeds num with its tag, then mixes one field hash with the
      /// constant and shifted copies of num. Equal trees therefore hash equally only if their child
      /// lists and fields hash equally under comp.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if (this != null) {
          int num = 0;
          switch (this.Tag) {
          case 0: {
            ReachabilityMcpData.ReachabilityExpr.Leaf leaf = (ReachabilityMcpData.ReachabilityExpr.Leaf)(object)this;
            num = 0;
            // For a Leaf, num is first 0, so this step is the constant plus the direction's
            // integer value. For example, a direction value of 1 makes num = -1640531527 + 1 + 0.
            num = -1640531527 + ((int)leaf._direction + ((num << 6) + (num >> 2)));
            int num2 = -1640531527;
            string prismPathUri = leaf._prismPathUri;
            string text = prismPathUri;
            int num3;
            // A null URI contributes 0 rather than throwing.
            if (text == null) {
              num3 = 0;
            } else {
              num3 = ((object)text).GetHashCode();
            }
            // The URI hash is mixed with num << 6 and num >> 2, where num is the direction-based
            // value from the previous step, so two leaves that differ only in direction get
            // different inputs here.
            return num2 + (num3 + ((num << 6) + (num >> 2)));
          }
          case 1: {
            ReachabilityMcpData.ReachabilityExpr.And and = (ReachabilityMcpData.ReachabilityExpr.And)(object)this;
            num = 1;
            // For And, num = 1, so the mix term is (1 << 6) + (1 >> 2) = 64 + 0 = 64, and the
            // result is the constant plus the list's structural hash plus 64.
            return -1640531527 + (and._children.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          }
          case 2: {
            ReachabilityMcpData.ReachabilityExpr.Or or = (ReachabilityMcpData.ReachabilityExpr.Or)(object)this;
            num = 2;
            // Or uses num = 2, so its mix term is (2 << 6) + (2 >> 2) = 128 + 0 = 128. An And and
            // an Or with the same children therefore differ by 64 before the constant is added.
            return -1640531527 + (or._children.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          }
          // The default branch covers tag 3 only and casts to Not. A new case must get its own
          // branch here, or the cast will throw for it.
          default: {
            ReachabilityMcpData.ReachabilityExpr.Not not = (ReachabilityMcpData.ReachabilityExpr.Not)(object)this;
            num = 3;
            // With num = 3, the mix term is 192 + 0 = 192. The single child is hashed recursively
            // with the same comparer.
            return -1640531527 + (not._child.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          }
          }
        } else {
          // A null expression hashes to 0.
          return 0;
        }
      }

      /// <summary>
      /// Uses the F# generic equality comparer, so nested lists and children are hashed
      /// structurally rather than by reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public sealed override int GetHashCode() {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns false for null or for any object that isn't a ReachabilityExpr. Otherwise it
      /// defers to the typed overload that takes the same comparer.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        ReachabilityMcpData.ReachabilityExpr other = obj as ReachabilityMcpData.ReachabilityExpr;
        if (other != null) {
          return this.Equals(other, comp);
        }
        return false;
      }

      /// <summary>
      /// Same type test as above, then defers to the typed Equals, which agrees with the sealed
      /// GetHashCode.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public sealed override bool Equals(object obj) {
        ReachabilityMcpData.ReachabilityExpr other = obj as ReachabilityMcpData.ReachabilityExpr;
        if (other != null) {
          return this.Equals(other);
        }
        return false;
      }

      [global::System.Serializable]
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
      [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(ReachabilityMcpData.ReachabilityExpr.LeafDebugView))]
      public class Leaf : global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr {
        /// <summary>
        /// Target Prism Path URI for this leaf. It may be null, and both hashing and
        /// CompareOrdinal-style code paths tolerate that.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string _prismPathUri;

        /// <summary>
        /// Direction of the leaf's query. Its integer value feeds the Leaf hash directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FlowMcpData.FlowDirection _direction;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal Leaf(string _prismPathUri, FlowMcpData.FlowDirection _direction) : base(0) {
          this._prismPathUri = _prismPathUri;
          this._direction = _direction;
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string prismPathUri {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._prismPathUri;
          }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FlowMcpData.FlowDirection direction {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._direction;
          }
        }
      }

      [global::System.Serializable]
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
      [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(ReachabilityMcpData.ReachabilityExpr.AndDebugView))]
      public class And : global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr {
        /// <summary>
        /// Children whose node sets this And combines, held as an immutable F# list and exposed
        /// unchanged through children.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpList<ReachabilityMcpData.ReachabilityExpr> _children;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal And(FSharpList<ReachabilityMcpData.ReachabilityExpr> _children) : base(1) {
          this._children = _children;
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpList<ReachabilityMcpData.ReachabilityExpr> children {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._children;
          }
        }
      }

      [global::System.Serializable]
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
      [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(ReachabilityMcpData.ReachabilityExpr.OrDebugView))]
      public class Or : global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr {
        /// <summary>
        /// Children of the Or, held as an immutable F# list. Unlike And, its descriptions place no
        /// restriction on Not children.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpList<ReachabilityMcpData.ReachabilityExpr> _children;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal Or(FSharpList<ReachabilityMcpData.ReachabilityExpr> _children) : base(2) {
          this._children = _children;
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpList<ReachabilityMcpData.ReachabilityExpr> children {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._children;
          }
        }
      }

      [global::System.Serializable]
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
      [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(ReachabilityMcpData.ReachabilityExpr.NotDebugView))]
      public class Not : global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr {
        /// <summary>
        /// The single wrapped expression. It is hashed recursively by the default branch.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly ReachabilityMcpData.ReachabilityExpr _child;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal Not(ReachabilityMcpData.ReachabilityExpr _child) : base(3) {
          this._child = _child;
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ReachabilityMcpData.ReachabilityExpr child {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._child;
          }
        }
      }

      /// <summary>
      /// Debugger proxy for Leaf that shows its two fields by name while the raw underscored fields
      /// stay hidden.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialNameAttribute]
      internal class LeafDebugView {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ReachabilityMcpData.ReachabilityExpr.Leaf _obj;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string prismPathUri {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._obj._prismPathUri;
          }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FlowMcpData.FlowDirection direction {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._obj._direction;
          }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LeafDebugView(ReachabilityMcpData.ReachabilityExpr.Leaf obj) {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Debugger proxy for And that exposes only its children list.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialNameAttribute]
      internal class AndDebugView {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ReachabilityMcpData.ReachabilityExpr.And _obj;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpList<ReachabilityMcpData.ReachabilityExpr> children {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._obj._children;
          }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AndDebugView(ReachabilityMcpData.ReachabilityExpr.And obj) {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Debugger proxy for Or that exposes only its children list.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialNameAttribute]
      internal class OrDebugView {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ReachabilityMcpData.ReachabilityExpr.Or _obj;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpList<ReachabilityMcpData.ReachabilityExpr> children {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._obj._children;
          }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public OrDebugView(ReachabilityMcpData.ReachabilityExpr.Or obj) {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Debugger proxy for Not that exposes only its wrapped child.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialNameAttribute]
      internal class NotDebugView {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ReachabilityMcpData.ReachabilityExpr.Not _obj;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ReachabilityMcpData.ReachabilityExpr child {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._obj._child;
          }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(ReachabilityMcpData.ReachabilityExpr))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NotDebugView(ReachabilityMcpData.ReachabilityExpr.Not obj) {
          this._obj = obj;
        }
      }
    }

    [global::System.Serializable]
    internal sealed partial class ChildEvaluator : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>> {
      /// <summary>
      /// Maps one expression to an async result: either an int-to-int map for that expression or an
      /// error made of an McpError and an optional message. The type's Invoke signature returns a
      /// list of such maps, one list for the children held below.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<ReachabilityMcpData.ReachabilityExpr, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>> evalOne;

      /// <summary>
      /// The child expressions this evaluator is paired with, as an immutable F# list.
      /// </summary>
      public FSharpList<ReachabilityMcpData.ReachabilityExpr> children;
    }
  }
}
