/*
 * Builds syntax-coloring token sequences by combining the token results already accumulated for
 * the parts of a syntax node, such as properties, method headers, table relations and conditions.
 * Each class is an F# function object: most return one part's Result unchanged, and the rest join
 * several Results with SeqModule.Append in a fixed order that becomes the order of the tokens.
 * Three factories split their arguments in two stages: they capture the first five values in a
 * continuation object, which returns tokens once the remaining arguments arrive. Where a type has
 * a static Instance, a static constructor creates it once and callers share that one object.
 */
namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CodeColoring {
    /// <summary>
    /// First stage of the property coloring. It takes the node path, the property, an identifier, a
    /// folded expression and a position, and returns a one-argument function that is still waiting
    /// for a position array. Because it derives from the optimized five-argument closure base, a
    /// caller holding all five values can call Invoke in one step rather than through five nested
    /// single-argument calls.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyColoringFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>> {
      /// <summary>
      /// The type has no fields, so the constructor does nothing and the single Instance object can
      /// serve every call.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PropertyColoringFactory() {
        return;
      }
      /// <summary>
      /// Each call allocates a new PropertyColoringContinuation holding this factory and all five
      /// arguments, with k stored as Label. Nothing is enumerated here; tokens exist only after the
      /// returned function is applied to a position array and its result is walked.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::Vallavan.Syntax.Position epos) {
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoringContinuation(this, ctx, node, k, eacc, epos);
      }
      /// <summary>
      /// Shared factory object. It is assigned once by the static constructor and cannot be
      /// reassigned because it is readonly.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoringFactory Instance;
      /// <summary>
      /// The runtime runs a static constructor once, before the type is first used, so every reader
      /// of Instance gets the same object.
      /// </summary>
      static PropertyColoringFactory() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoringFactory.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoringFactory();
        return;
      }
    }

    /// <summary>
    /// Second stage of the property coloring. It holds the five values captured by
    /// PropertyColoringFactory and completes when it is given the position array. Because the class
    /// is Serializable, its public fields, including the captured syntax values, make up its
    /// serialized state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyColoringContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Reference back to the factory that built this object. The debugger attribute hides it from
      /// variable windows, so inspection shows only the captured syntax values.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoringFactory Factory;
      public global::Vallavan.Semantics.NodePath ctx;
      public global::Vallavan.Syntax.Property node;
      /// <summary>
      /// Holds the Identifier that the factory received as k. The name differs from that parameter,
      /// but it is the same value.
      /// </summary>
      public global::Vallavan.Syntax.Identifier Label;
      /// <summary>
      /// Folded expression whose Result becomes the whole output of Invoke.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc;
      public global::Vallavan.Syntax.Position epos;
      /// <summary>
      /// Only copies each argument into its matching field and does no other work. Building a
      /// continuation therefore costs little, and the coloring work moves to whoever enumerates the
      /// sequence that Invoke returns.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PropertyColoringContinuation(global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoringFactory factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier label, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::Vallavan.Syntax.Position epos) {
        this.Factory = factory;
        this.ctx = ctx;
        this.node = node;
        this.Label = label;
        this.eacc = eacc;
        this.epos = epos;
        return;
      }
      /// <summary>
      /// Completes the property coloring by returning eacc.Result. The position array p is not
      /// read, so the output depends only on the expression's accumulated tokens.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return this.eacc.Result;
      }
    }

    /// <summary>
    /// Has the same two-stage shape and argument types as PropertyColoringFactory, but its Invoke
    /// creates an IdentifierColoringContinuation. It is a separate class with its own Instance, so
    /// editing one of the two does not change the other.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierColoringFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>> {
      /// <summary>
      /// Empty, because the factory keeps nothing between calls.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierColoringFactory() {
        return;
      }
      /// <summary>
      /// Captures ctx, node, k, eacc and epos, plus a reference to this factory, in a new
      /// continuation on every call. No tokens are produced until that continuation runs.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::Vallavan.Syntax.Position epos) {
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoringContinuation(this, ctx, node, k, eacc, epos);
      }
      /// <summary>
      /// Single shared factory. It is set in the static constructor and is readonly after that.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoringFactory Instance;
      /// <summary>
      /// Runs once, before the first access to the type, so Instance is never observed unset.
      /// </summary>
      static IdentifierColoringFactory() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoringFactory.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoringFactory();
        return;
      }
    }

    /// <summary>
    /// Second stage of the identifier coloring. It keeps the five captured values and yields tokens
    /// once the position array is supplied.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierColoringContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Back-reference to the creating factory, hidden from debugger displays.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoringFactory Factory;
      public global::Vallavan.Semantics.NodePath ctx;
      public global::Vallavan.Syntax.Property node;
      /// <summary>
      /// The Identifier that the factory received as its third argument, k.
      /// </summary>
      public global::Vallavan.Syntax.Identifier Label;
      /// <summary>
      /// Folded expression whose Result is returned unchanged by Invoke.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc;
      public global::Vallavan.Syntax.Position epos;
      /// <summary>
      /// Only assigns the fields; the continuation is ready to use as soon as this returns.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierColoringContinuation(global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoringFactory factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier label, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::Vallavan.Syntax.Position epos) {
        this.Factory = factory;
        this.ctx = ctx;
        this.node = node;
        this.Label = label;
        this.eacc = eacc;
        this.epos = epos;
        return;
      }
      /// <summary>
      /// Returns the folded expression's accumulated token sequence unchanged and ignores p, so its
      /// output matches that of PropertyColoringContinuation for the same eacc.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return this.eacc.Result;
      }
    }

    /// <summary>
    /// Single-stage coloring for a folded list of table relations. All five arguments, including
    /// the position array, arrive in one Invoke, so unlike the factories above it allocates no
    /// continuation object.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TableRelationsColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableRelationsColoring() {
        return;
      }
      /// <summary>
      /// The output is trsacc.Result as it stands; an empty accumulated sequence gives an empty
      /// result. The other four arguments do not affect the tokens.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> trsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return trsacc.Result;
      }
      /// <summary>
      /// Shared object, created once in the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.TableRelationsColoring Instance;
      /// <summary>
      /// Assigns Instance before the type's first use, which the runtime performs exactly once.
      /// </summary>
      static TableRelationsColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.TableRelationsColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.TableRelationsColoring();
        return;
      }
    }

    /// <summary>
    /// Single-stage coloring for a folded ViewExpression. Like TableRelationsColoring, it takes all
    /// five arguments at once and returns the accumulated tokens.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ViewExpressionColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ViewExpressionColoring() {
        return;
      }
      /// <summary>
      /// Returns veacc.Result unchanged. Any laziness in that sequence is kept, because nothing
      /// here enumerates it.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> veacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return veacc.Result;
      }
      /// <summary>
      /// One shared object; the class has no fields to keep apart between calls.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ViewExpressionColoring Instance;
      /// <summary>
      /// Static constructor that builds Instance once, before first use.
      /// </summary>
      static ViewExpressionColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.ViewExpressionColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ViewExpressionColoring();
        return;
      }
    }

    /// <summary>
    /// Single-stage coloring for a folded list of OrderByExpression items, returning the list's
    /// accumulated tokens.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OrderByColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OrderByColoring() {
        return;
      }
      /// <summary>
      /// The tokens are obesacc.Result exactly. Their order is whatever order the list accumulator
      /// produced, and this method adds no tokens for the property or identifier.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> obesacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return obesacc.Result;
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.OrderByColoring Instance;
      /// <summary>
      /// Runs once before the type is first used, so every caller shares one OrderByColoring.
      /// </summary>
      static OrderByColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.OrderByColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.OrderByColoring();
        return;
      }
    }

    /// <summary>
    /// Single-stage coloring for a folded list of Condition items, taking all five arguments at
    /// once.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConditionListColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ConditionListColoring() {
        return;
      }
      /// <summary>
      /// Returns leacc.Result unchanged. An empty condition list accumulator makes this property
      /// contribute no tokens.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> leacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return leacc.Result;
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionListColoring Instance;
      /// <summary>
      /// Runs once, before the first access, so Instance is never null when read.
      /// </summary>
      static ConditionListColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionListColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionListColoring();
        return;
      }
    }

    /// <summary>
    /// Single-stage coloring for a folded CalcFormula, returning its accumulated tokens.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CalcFormulaColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CalcFormulaColoring() {
        return;
      }
      /// <summary>
      /// The output is cfacc.Result only; ctx, node, k and p do not change it.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> cfacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return cfacc.Result;
      }
      /// <summary>
      /// Readonly shared object; the class holds no per-call state.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.CalcFormulaColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static CalcFormulaColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.CalcFormulaColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CalcFormulaColoring();
        return;
      }
    }

    /// <summary>
    /// Single-stage coloring for a folded list of Identifier values, returning the list's
    /// accumulated tokens.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldsColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FieldsColoring() {
        return;
      }
      /// <summary>
      /// Passes fieldsacc.Result through without enumerating it, so the token order is the order
      /// the list accumulator produced.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> fieldsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return fieldsacc.Result;
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldsColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static FieldsColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldsColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldsColoring();
        return;
      }
    }

    /// <summary>
    /// Unlike IdentifierColoringFactory, this takes a folded Identifier instead of a folded
    /// expression. It receives all five arguments, including the position array, in one call, so it
    /// needs no continuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierColoring() {
        return;
      }
      /// <summary>
      /// Returns idacc.Result unchanged; the identifier s and the positions p do not affect the
      /// output.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return idacc.Result;
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static IdentifierColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierColoring();
        return;
      }
    }

    /// <summary>
    /// First stage of the method-header coloring, which takes eight arguments in all, split five
    /// plus three. This stage takes the node path, the property, the folded annotation list, the
    /// name n and the folded parameter declaration. It returns a curried function that still needs
    /// the folded optional return type, the folded triple of optional variable declarations,
    /// statement and positions, and finally a position array.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MethodHeaderColoringFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>>>> {
      // Empty, because the factory stores nothing between calls.
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MethodHeaderColoringFactory() {
        return;
      }
      // Creates a MethodHeaderColoringContinuation that captures the five arguments. The annosacc
      // and paramacc captured here become the first two blocks of the method's final token
      // sequence.
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> annosacc, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> paramacc) {
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.MethodHeaderColoringContinuation(this, ctx, node, annosacc, n, paramacc);
      }
      // Readonly shared factory, set once by the static constructor.
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.MethodHeaderColoringFactory Instance;
      // Runs once, before the first use of the type, so all callers share one factory.
      static MethodHeaderColoringFactory() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.MethodHeaderColoringFactory.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.MethodHeaderColoringFactory();
        return;
      }
    }

    /// <summary>
    /// Second stage of the method-header coloring. It derives from the three-argument optimized
    /// closure base, so a caller with retOpt, pbacc and p can call Invoke in one step, and a caller
    /// supplying fewer arguments gets a partial application built by the base class.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MethodHeaderColoringContinuation : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Reference to the creating factory, hidden from debugger variable windows.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.MethodHeaderColoringFactory Factory;
      public global::Vallavan.Semantics.NodePath ctx;
      public global::Vallavan.Syntax.Property node;
      /// <summary>
      /// Annotation tokens that open the header's output sequence.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> annosacc;
      /// <summary>
      /// Holds the Identifier that the factory received as n.
      /// </summary>
      public global::Vallavan.Syntax.Identifier Name;
      /// <summary>
      /// Parameter tokens, placed directly after the annotations in the output.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> paramacc;
      /// <summary>
      /// Copies the captured values into fields without doing any work. The header's tokens are
      /// built only when Invoke runs and its result is enumerated.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MethodHeaderColoringContinuation(global::Vallavan.Services.WorkspaceQuery.CodeColoring.MethodHeaderColoringFactory factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> annosacc, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> paramacc) {
        this.Factory = factory;
        this.ctx = ctx;
        this.node = node;
        this.annosacc = annosacc;
        this.Name = name;
        this.paramacc = paramacc;
        return;
      }
      /// <summary>
      /// The parameter p is accepted so that the curried shape fits the fold, but its value does
      /// not reach the output.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> retOpt, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pbacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        // The token order here is annotations, then parameters, then the return type, then the
        // body accumulator. SeqModule.Append is lazy, so nothing is enumerated until the
        // caller walks the result. Swapping the arguments would reorder the tokens a client sees
        // for a method header.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(this.annosacc.Result, this.paramacc.Result), retOpt.Result), pbacc.Result);
      }
    }

    /// <summary>
    /// Three-argument coloring that receives a folded Property directly, rather than separate parts
    /// of one. It returns the property's accumulated tokens.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PropertyColoring() {
        return;
      }
      /// <summary>
      /// Returns pacc.Result unchanged; the node path and the position array p are not read.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        return pacc.Result;
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static PropertyColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyColoring();
        return;
      }
    }

    /// <summary>
    /// Combines one folded TableRelation with a folded list of TableRelation items, placing the
    /// single relation's tokens before the list's tokens.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TableRelationListColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TableRelation, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableRelationListColoring() {
        return;
      }
      /// <summary>
      /// Three arguments: the node path, which is not used in the result, and the two accumulators,
      /// whose tokens are joined in head-then-list order.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TableRelation, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> tracc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> trsacc) {
        // For example, if tracc yields t1, t2 and trsacc yields t3, the result enumerates t1, t2,
        // t3; if trsacc is empty, only t1, t2 appear. Append is lazy, so enumerating the result
        // twice walks both sources twice.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(tracc.Result, trsacc.Result);
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.TableRelationListColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static TableRelationListColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.TableRelationListColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.TableRelationListColoring();
        return;
      }
    }

    /// <summary>
    /// Joins three folded parts in a fixed order: a condition list, then a QualifiedName, then a
    /// second condition list.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConditionFieldColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ConditionFieldColoring() {
        return;
      }
      /// <summary>
      /// Only the three accumulators feed the result; ctx is accepted but does not change it.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> cacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> tablefieldacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> facc) {
        // The inner Append joins cacc and tablefieldacc, and the outer Append adds facc. For
        // example, cacc yielding x, tablefieldacc yielding y, z and an empty facc gives x, y, z.
        // Reordering the calls would reorder the tokens.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(cacc.Result, tablefieldacc.Result), facc.Result);
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionFieldColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static ConditionFieldColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionFieldColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionFieldColoring();
        return;
      }
    }

    /// <summary>
    /// Joins the tokens of one folded Condition with those of a folded list of Condition items,
    /// putting the single condition first.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConditionListAppendColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Condition, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ConditionListAppendColoring() {
        return;
      }
      /// <summary>
      /// ctx is not read; only cacc and csacc feed the returned sequence.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Condition, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> cacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> csacc) {
        // For example, cacc yielding a, b and csacc yielding c, d gives a, b, c, d. Two empty
        // inputs give an empty sequence. Nothing is enumerated until the caller walks the result.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(cacc.Result, csacc.Result);
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionListAppendColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static ConditionListAppendColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionListAppendColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionListAppendColoring();
        return;
      }
    }

    /// <summary>
    /// Joins a folded Identifier with a folded ConditionExpression, putting the identifier's tokens
    /// before the expression's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldConditionColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConditionExpression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FieldConditionColoring() {
        return;
      }
      /// <summary>
      /// Only facc and vacc contribute; ctx does not affect the returned tokens.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> facc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConditionExpression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> vacc) {
        // For example, facc yielding f and vacc yielding v1, v2 gives f, v1, v2. Swapping the
        // arguments would emit the expression's tokens before the identifier's.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(facc.Result, vacc.Result);
      }
      /// <summary>
      /// Readonly shared object, set once by the static constructor.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldConditionColoring Instance;
      /// <summary>
      /// Runs once, before the first use of the type.
      /// </summary>
      static FieldConditionColoring() {
        global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldConditionColoring.Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldConditionColoring();
        return;
      }
    }

    [global::System.Serializable]
    internal sealed partial class ExpressionColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// ExpressionColoring is an optimized two-argument closure from a node path and a folded
      /// Expression to a token sequence. Because it is declared partial, its other members can live
      /// in another declaration, and this part contributes only the empty constructor.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExpressionColoring() {
        return;
      }
    }
  }
}
