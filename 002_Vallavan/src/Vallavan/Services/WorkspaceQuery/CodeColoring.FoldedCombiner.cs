/*
 * Builds curried function objects that merge the results of several folds over syntax nodes into
 * one sequence of entries, each a node path paired with an optional variable declarations value, a
 * statement and a position array. Each factory is a stateless singleton whose multi-argument
 * Invoke only captures its arguments in a new closure object, and the real work happens when that
 * closure receives its last argument. FoldedCombiner joins property, field, key, optional
 * field-group and final results in a fixed order, and NameAndSystemFieldsAppender joins one
 * combined result with a system-field result. Every join uses Seq.append, so no input sequence is
 * walked until a caller enumerates the returned sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Vallavan.Services.WorkspaceQuery.CodeColoring;

namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CodeColoring
  {

    /// <summary>
    /// Curried function of six arguments whose first five (a node path and four folded
    /// accumulators, the fourth optional) are taken together by the Invoke override below, and
    /// whose sixth (the folded accumulator of the variable declarations, procedure declaration,
    /// event declaration and position tuple) is taken by the closure that Invoke returns.
    /// </summary>
    internal sealed class FoldedCombinerFactory : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Property, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, Folder.Folded<Syntax.Fields, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, Folder.Folded<Syntax.Keys, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, FSharpOption<Folder.Folded<Syntax.FieldGroups, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>>, FSharpFunc<Folder.Folded<Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> {
      /// <summary>
      /// Holds no state, so one shared instance is enough, and it is exposed through Instance.
      /// </summary>
      internal FoldedCombinerFactory() {
      }
      /// <summary>
      /// Does no combining itself: it only stores the five arguments in a FoldedCombiner, so each
      /// distinct set of accumulators gets its own closure while the factory stays shared.
      /// </summary>
      public override FSharpFunc<Folder.Folded<Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Property, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> pacc, Folder.Folded<Syntax.Fields, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> facc, Folder.Folded<Syntax.Keys, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> kacc, FSharpOption<Folder.Folded<Syntax.FieldGroups, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> gacc) {
        // The factory passes itself along so the closure keeps a reference back to the instance
        // that created it.
        return new FoldedCombiner(this, ctx, pacc, facc, kacc, gacc);
      }
      /// <summary>
      /// Single shared instance, safe to reuse because the factory has no mutable fields.
      /// </summary>
      internal static readonly FoldedCombinerFactory Instance = new FoldedCombinerFactory();
    }
    /// <summary>
    /// Closure produced by FoldedCombinerFactory that waits for the last folded accumulator and
    /// then concatenates every captured result sequence with it.
    /// </summary>
    internal sealed class FoldedCombiner : FSharpFunc<Folder.Folded<Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> {
      /// <summary>
      /// Back reference to the creating factory, set once in the constructor.
      /// </summary>
      public FoldedCombinerFactory factory;
      /// <summary>
      /// Node path captured with the other arguments, carried alongside the accumulators.
      /// </summary>
      public Semantics.NodePath ctx;
      /// <summary>
      /// Folded accumulator whose Result supplies the first entries of the combined sequence.
      /// </summary>
      public Folder.Folded<Syntax.Property, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> pacc;
      /// <summary>
      /// Folded accumulator whose Result comes right after the property results.
      /// </summary>
      public Folder.Folded<Syntax.Fields, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> facc;
      /// <summary>
      /// Folded accumulator whose Result comes after the field results and closes the part that is
      /// always present.
      /// </summary>
      public Folder.Folded<Syntax.Keys, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> kacc;
      /// <summary>
      /// Optional accumulator, where None is a null reference, so a null here means no field-group
      /// results are added.
      /// </summary>
      public FSharpOption<Folder.Folded<Syntax.FieldGroups, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> gacc;
      /// <summary>
      /// Only copies the arguments into fields, so building a closure costs nothing and enumerates
      /// nothing.
      /// </summary>
      internal FoldedCombiner(FoldedCombinerFactory factory, Semantics.NodePath ctx, Folder.Folded<Syntax.Property, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> pacc, Folder.Folded<Syntax.Fields, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> facc, Folder.Folded<Syntax.Keys, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> kacc, FSharpOption<Folder.Folded<Syntax.FieldGroups, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> gacc) {
        this.factory = factory;
        this.ctx = ctx;
        this.pacc = pacc;
        this.facc = facc;
        this.kacc = kacc;
        this.gacc = gacc;
      }
      /// <summary>
      /// Produces the order properties, fields, keys, then field groups when present, then cacc.
      /// For example, with 2 property entries, 0 field entries, 1 key entry, no field groups and 3
      /// cacc entries, the result yields 6 entries in that order.
      /// </summary>
      public override IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>> Invoke(Folder.Folded<Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> cacc) {
        IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>> baseResults;
        FSharpOption<Folder.Folded<Syntax.FieldGroups, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> groupsOption;
        Folder.Folded<Syntax.FieldGroups, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> groups;
        // Fields are copied into locals first, and each Result is read only once in the steps
        // below.
        Folder.Folded<Syntax.Property, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> properties = this.pacc;
        Folder.Folded<Syntax.Fields, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> fields = this.facc;
        Folder.Folded<Syntax.Keys, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> keys = this.kacc;
        FSharpOption<Folder.Folded<Syntax.FieldGroups, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> fieldGroups = this.gacc;
        // Appending the field results to the property results first, and then the key results to
        // that, keeps the order fixed and builds a lazy chain without copying any elements.
        baseResults = SeqModule.Append<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>(SeqModule.Append<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>(properties.Result, fields.Result), keys.Result);
        IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>> withGroups;
        // An F# option of None is a null reference, so this test is how the None case is detected,
        // and reading Value on null would throw.
        if (fieldGroups == null) {
          withGroups = baseResults;
        } else {
          groupsOption = fieldGroups;
          IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>> current = baseResults;
          // Only reached when the option is Some, so Value is safe to read here.
          groups = groupsOption.Value;
          // The field-group results go after the key results and before cacc.
          withGroups = SeqModule.Append<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>(current, groups.Result);
        }
        // The cacc results always come last, whether or not field groups were present, and the
        // whole chain stays lazy until enumeration.
        return SeqModule.Append<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>(withGroups, cacc.Result);
      }
    }
    /// <summary>
    /// Curried function whose first five arguments (a node path, an id, a name, the combined folded
    /// result and the folded system-field list) are taken at once, returning a function that still
    /// expects a position array.
    /// </summary>
    internal sealed class ProcedureNodeFactory : OptimizedClosures.FSharpFunc<Semantics.NodePath, int, string, Folder.Folded<Tuple<Syntax.Property, Syntax.Fields, Syntax.Keys, FSharpOption<Syntax.FieldGroups>, Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, Folder.Folded<FSharpList<Syntax.SystemField>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Syntax.Position>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> {
      internal ProcedureNodeFactory() {
      }
      /// <summary>
      /// Like the other factories, it only captures the arguments, and the returned closure does
      /// the concatenation.
      /// </summary>
      public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Syntax.Position>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> Invoke(Semantics.NodePath ctx, int id, string name, Folder.Folded<Tuple<Syntax.Property, Syntax.Fields, Syntax.Keys, FSharpOption<Syntax.FieldGroups>, Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> tbacc, Folder.Folded<FSharpList<Syntax.SystemField>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> sfsacc) {
        // The name argument is kept as given, and a null name is stored unchanged.
        return new NameAndSystemFieldsAppender(this, ctx, id, name, tbacc, sfsacc);
      }
      /// <summary>
      /// Shared stateless instance of this factory.
      /// </summary>
      internal static readonly ProcedureNodeFactory Instance = new ProcedureNodeFactory();
    }
    /// <summary>
    /// Closure from ProcedureNodeFactory that yields the combined result followed by the
    /// system-field result once it receives a position array.
    /// </summary>
    internal sealed class NameAndSystemFieldsAppender : FSharpFunc<System.Collections.Immutable.ImmutableArray<Syntax.Position>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> {
      public ProcedureNodeFactory factory;
      public Semantics.NodePath ctx;
      public int id;
      public string name;
      public Folder.Folded<Tuple<Syntax.Property, Syntax.Fields, Syntax.Keys, FSharpOption<Syntax.FieldGroups>, Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> tbacc;
      /// <summary>
      /// Folded accumulator for the system-field list, stored from the sfsacc argument, and its
      /// Result forms the tail of the output.
      /// </summary>
      public Folder.Folded<FSharpList<Syntax.SystemField>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> SystemFieldResults;
      /// <summary>
      /// Copies each argument into the field of the same role, with sfsacc stored as
      /// SystemFieldResults.
      /// </summary>
      internal NameAndSystemFieldsAppender(ProcedureNodeFactory factory, Semantics.NodePath ctx, int id, string name, Folder.Folded<Tuple<Syntax.Property, Syntax.Fields, Syntax.Keys, FSharpOption<Syntax.FieldGroups>, Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> tbacc, Folder.Folded<FSharpList<Syntax.SystemField>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> sfsacc) {
        this.factory = factory;
        this.ctx = ctx;
        this.id = id;
        this.name = name;
        this.tbacc = tbacc;
        this.SystemFieldResults = sfsacc;
      }
      /// <summary>
      /// Gets its result only from the two captured accumulators, so their order here sets the
      /// output order: all combined entries first, then all system-field entries.
      /// </summary>
      public override IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>> Invoke(System.Collections.Immutable.ImmutableArray<Syntax.Position> p) {
        Folder.Folded<Tuple<Syntax.Property, Syntax.Fields, Syntax.Keys, FSharpOption<Syntax.FieldGroups>, Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> tableResults = this.tbacc;
        Folder.Folded<FSharpList<Syntax.SystemField>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> systemFields = this.SystemFieldResults;
        // Seq.append keeps this lazy, so if either Result sequence is empty the output is simply
        // the other one.
        return SeqModule.Append<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>(tableResults.Result, systemFields.Result);
      }
    }
    /// <summary>
    /// Curried function that takes a node path, an id, a name, an object reference and the combined
    /// folded result, and returns a function from a position array to the same kind of entry
    /// sequence as the other closures.
    /// </summary>
    internal sealed class ColoringState2 : OptimizedClosures.FSharpFunc<Semantics.NodePath, int, string, Syntax.ObjectReference, Folder.Folded<Tuple<Syntax.Property, Syntax.Fields, Syntax.Keys, FSharpOption<Syntax.FieldGroups>, Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Syntax.Position>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>>> {
      internal ColoringState2() {
      }
      /// <summary>
      /// Like the other factories, it builds a closure that captures all five arguments along with
      /// this instance and does not enumerate anything.
      /// </summary>
      public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Syntax.Position>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> Invoke(Semantics.NodePath ctx, int id, string name, Syntax.ObjectReference bid, Folder.Folded<Tuple<Syntax.Property, Syntax.Fields, Syntax.Keys, FSharpOption<Syntax.FieldGroups>, Tuple<FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>, IEnumerable<Tuple<Semantics.NodePath, Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, System.Collections.Immutable.ImmutableArray<Syntax.Position>>>>> tbacc) {
        // The object reference bid is captured here, and this is the only factory in the file that
        // takes one.
        return new PositionedPathsThunk(this, ctx, id, name, bid, tbacc);
      }
      /// <summary>
      /// Shared stateless instance, reused for every call.
      /// </summary>
      internal static readonly ColoringState2 Instance = new ColoringState2();
    }
  }
}
