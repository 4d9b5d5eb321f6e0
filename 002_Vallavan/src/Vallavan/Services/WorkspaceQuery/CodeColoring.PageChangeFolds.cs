/*
 * Merges the partial results of a fold over page-related syntax into flat sequences of entries,
 * each pairing a NodePath with an optional VariableDeclarations, a Statement and an ImmutableArray
 * of Position. Every nested class is an F# function object; F# code calls its Invoke with all
 * arguments at once. Invoke reads the Result of one or more Folded accumulators and joins them
 * with Seq.append, left argument first. Classes that hold no fields are used through a shared
 * static Instance. PageSequenceBuilder and ConstantSequenceFunc2 take their values in the
 * constructor and read them back on each Invoke.
 */
namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CodeColoring {
    /// <summary>
    /// Function object that takes an Identifier and a Position array and returns the combined
    /// entries of the four accumulators it holds. The output has the property entries first, then
    /// the layout and actions entries when those options are present, and the cacc entries last.
    /// </summary>
    [System.Serializable()]
    internal sealed class PageSequenceBuilder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      /// <summary>
      /// DebuggerBrowsable Never hides this field from debugger variable windows; it does not
      /// change how the code runs.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public CodeColoring.ColoringContext Owner;
      public Vallavan.Semantics.NodePath ctx;
      /// <summary>
      /// Accumulator whose Result holds the entries gathered from Property nodes. Invoke always
      /// puts these first.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc;
      /// <summary>
      /// Optional accumulator for a PageExtensionLayout. A null value is F#'s None, and Invoke then
      /// adds nothing for layout.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionLayout, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> pelacc;
      /// <summary>
      /// Optional accumulator for PageExtensionActions. As with pelacc, null means None and Invoke
      /// skips it.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionActions, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> peaacc;
      /// <summary>
      /// Accumulator over a tuple of a variable declaration list, a ProcedureDeclaration, an
      /// EventDeclaration and positions. Its Result is always appended last, after any layout or
      /// actions entries.
      /// </summary>
      public Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cacc;
      /// <summary>
      /// Stores each argument in the matching field as given, with no checks. Invoke reads
      /// pacc.Result and cacc.Result without null tests, so those two need values before Invoke
      /// runs.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PageSequenceBuilder(CodeColoring.ColoringContext owner, Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionLayout, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> pelacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionActions, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> peaacc, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cacc) {
        this.Owner = owner;
        this.ctx = ctx;
        this.pacc = pacc;
        this.pelacc = pelacc;
        this.peaacc = peaacc;
        this.cacc = cacc;
      }

      /// <summary>
      /// Builds the output in three Seq.append steps: properties, then optional layout, then
      /// optional actions, then cacc. None of the steps reads keywordId or p. For example, if pacc
      /// yields [a, b], pelacc is None, peaacc yields [c] and cacc yields [d], the result
      /// enumerates a, b, c, d. Each Result is read when Invoke runs. Seq.append is lazy, so the
      /// elements are only pulled when the caller enumerates the returned sequence.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Syntax.Identifier keywordId, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        // The property entries are the starting point that the optional parts are appended to.
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> propertyStatements = pacc.Result;
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> withLayout;
        // F# represents None as null, so this test is true only when a layout accumulator is
        // present (Some).
        if (pelacc != null) {
          Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionLayout, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> layoutAcc = pelacc.Value;
          // Layout entries follow the property entries. Seq.append keeps both orders and builds no
          // list.
          withLayout = Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(propertyStatements, layoutAcc.Result);
        } else {
          // With no layout, the property sequence is passed on as it is, so no empty sequence is
          // appended.
          withLayout = propertyStatements;
        }
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> withActions;
        // Same null-as-None test as for layout. Actions are handled on their own, so either option
        // can be present without the other.
        if (peaacc != null) {
          Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionActions, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> actionsAcc = peaacc.Value;
          // Actions entries follow whatever withLayout holds: properties alone or properties plus
          // layout.
          withActions = Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(withLayout, actionsAcc.Result);
        } else {
          // With no actions, the sequence built so far moves on as it is.
          withActions = withLayout;
        }
        // cacc is not optional, so its entries always end the result, even when both options were
        // None.
        return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(withActions, cacc.Result);
      }
    }

    /// <summary>
    /// Function object for a ConcreteControlChange: it passes the accumulator's result through
    /// unchanged.
    /// </summary>
    [System.Serializable()]
    internal sealed class ConcreteChangeSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteControlChange, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ConcreteChangeSelector() {
      }

      /// <summary>
      /// Returns cccacc.Result itself. The NodePath and position arguments do not affect the
      /// result, so two calls with the same accumulator return the same sequence object.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteControlChange, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cccacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        return cccacc.Result;
      }

      /// <summary>
      /// The class holds no fields, so a single shared instance serves every call.
      /// </summary>
      internal static readonly CodeColoring.ConcreteChangeSelector Instance = new CodeColoring.ConcreteChangeSelector();
    }

    /// <summary>
    /// Function object that joins the entries of an Identifier accumulator with those of a
    /// PageControl accumulator.
    /// </summary>
    [System.Serializable()]
    internal sealed class IdentifierPageAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IdentifierPageAppender() {
      }

      /// <summary>
      /// The identifier entries come first and the PageControl entries follow. ctx and the
      /// Positioning argument do not affect the output. If aidacc yields [x] and pcacc yields [y,
      /// z], the result enumerates x, y, z.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Positioning p, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> aidacc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pcacc) {
        return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(aidacc.Result, pcacc.Result);
      }

      /// <summary>
      /// Stateless, so one shared instance is reused.
      /// </summary>
      internal static readonly CodeColoring.IdentifierPageAppender Instance = new CodeColoring.IdentifierPageAppender();
    }

    /// <summary>
    /// Function object that joins the entries of an Identifier accumulator with those of a Property
    /// accumulator.
    /// </summary>
    [System.Serializable()]
    internal sealed class IdentifierPropertyAppender5 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IdentifierPropertyAppender5() {
      }

      /// <summary>
      /// The identifier entries come before the property entries. ctx is not consulted. If either
      /// Result is empty, the output is just the other sequence's elements.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> aidacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc) {
        return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(aidacc.Result, pacc.Result);
      }

      /// <summary>
      /// Stateless, so one shared instance is reused.
      /// </summary>
      internal static readonly CodeColoring.IdentifierPropertyAppender5 Instance = new CodeColoring.IdentifierPropertyAppender5();
    }

    /// <summary>
    /// Function object that joins the entries of an Identifier accumulator with those of an
    /// accumulator over an F# list of Identifiers.
    /// </summary>
    [System.Serializable()]
    internal sealed class IdentifierListAppender3 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IdentifierListAppender3() {
      }

      /// <summary>
      /// Concatenates aidacc's entries and then cidsacc's. ctx and the Positioning argument are
      /// ignored. The order is fixed: swapping the arguments would reverse which group of entries
      /// comes first.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Positioning psng, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> aidacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cidsacc) {
        return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(aidacc.Result, cidsacc.Result);
      }

      /// <summary>
      /// Stateless, so one shared instance is reused.
      /// </summary>
      internal static readonly CodeColoring.IdentifierListAppender3 Instance = new CodeColoring.IdentifierListAppender3();
    }

    /// <summary>
    /// One-argument F# function that returns the sequence captured at construction, whatever
    /// NodePath it receives.
    /// </summary>
    [System.Serializable()]
    internal sealed class ConstantSequenceFunc2 : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      /// <summary>
      /// The sequence handed back by Invoke. It is stored as given, not copied.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      /// <summary>
      /// Stores the sequence reference. A lazy sequence passed here is not evaluated by the
      /// constructor.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ConstantSequenceFunc2(System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial) {
        this.initial = initial;
      }

      /// <summary>
      /// Returns the same reference on every call. If that sequence is lazy, each enumeration by a
      /// caller runs it again from the start.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Function object that joins the entries of two ControlChange accumulators.
    /// </summary>
    [System.Serializable()]
    internal sealed class ControlChangePairAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ControlChange, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.ControlChange, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ControlChangePairAppender() {
      }

      /// <summary>
      /// The first accumulator's entries come before the second's, and ctx does not affect the
      /// output. If cc1acc yields [m] and cc2acc yields [n, o], the result enumerates m, n, o. With
      /// two empty Results, the result is an empty sequence.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ControlChange, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cc1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ControlChange, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cc2acc) {
        return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(cc1acc.Result, cc2acc.Result);
      }

      /// <summary>
      /// Stateless, so one shared instance is reused.
      /// </summary>
      internal static readonly CodeColoring.ControlChangePairAppender Instance = new CodeColoring.ControlChangePairAppender();
    }

    [System.Serializable()]
    internal sealed partial class ControlChangeSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ControlChange, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      /// <summary>
      /// Takes no arguments and stores nothing. The type maps a NodePath and one ControlChange
      /// accumulator to a sequence of the same entry type as the other classes here.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ControlChangeSelector() {
      }
    }
  }
}
