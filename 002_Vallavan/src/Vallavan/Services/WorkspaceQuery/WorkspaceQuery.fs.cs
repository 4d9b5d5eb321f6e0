/*
 * Callbacks for a fold in which each node produces a sequence of entries, each entry pairing a
 * NodePath with a triple of optional VariableDeclarations, a Statement and its Position array.
 * Each class is an F# function value, an FSharpFunc subclass. A folder invokes it with the node's
 * context path, the node's own fields, the Folded values already computed for its children, and
 * the node's positions. The result is built only by joining the children's Result sequences with
 * Seq.append, or by returning one of them unchanged. Callbacks with no state are shared through a
 * static Instance, while FoldAppendSequence and ConstantSequenceFunction hold a sequence captured
 * when they are built. ProcedureCurryFactory and ProcedurePartialApplication split a
 * seven-argument procedure callback into a five-argument stage and a two-argument stage.
 */
namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class CodeColoring
  {
    /// <summary>
    /// A five-argument callback whose result is exactly the sequence already folded for the type
    /// definition child. The context path, ParameterEvaluation, Identifier and positions have no
    /// effect on the output, so a node of this shape adds no entries of its own.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TypeDefinitionPassThrough : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.ParameterEvaluation, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Internal and empty: there is nothing to initialise, and code in this assembly reaches the
      /// function through Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TypeDefinitionPassThrough()
      {
      }
      /// <summary>
      /// Deriving from the optimized closure base lets a caller pass all five arguments in one call
      /// instead of applying them one at a time. Example: if tacc.Result yields e1, e2, the call
      /// returns that same sequence, e1, e2, whatever pe, id or p hold.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.ParameterEvaluation pe, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> tacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        // No copy and no filtering: the child's sequence is handed upward as it is, so any
        // deferred work it carries stays deferred until someone enumerates the final result.
        return tacc.Result;
      }
      /// <summary>
      /// The class carries no fields, so one shared instance serves every call, and static readonly
      /// keeps the reference fixed after type initialisation.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.TypeDefinitionPassThrough Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.TypeDefinitionPassThrough();
    }

    /// <summary>
    /// Builds the sequence for a node with an optional variable-declarations child and a statement
    /// child, prefixed by a sequence captured at construction. The output order is always the
    /// prefix, then the declarations' entries if that child exists, then the statement's entries.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FoldAppendSequence : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.VariableDeclarations, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// The prefix placed ahead of everything the node contributes, hidden from debugger views.
      /// The constructor sets it, and Invoke reads it without reassigning it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;
      /// <summary>
      /// Only stores the prefix reference and does not enumerate it, so a lazy sequence passed here
      /// is not evaluated when the closure is built.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FoldAppendSequence(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }
      /// <summary>
      /// The result depends on initial, vacc and sacc; ctx and p do not change it. Because
      /// Seq.append is lazy, this method returns a composed sequence without walking any of its
      /// parts.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.VariableDeclarations, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> vacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        // Holds the part of the result that comes before the statement's entries: the prefix,
        // extended with the declarations' entries when that child was folded.
        global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> leading;
        // F# represents the None case of an option as null, so this branch is taken when no
        // declarations child was folded.
        if (vacc == null)
        {
          // With no declarations, the prefix alone leads. Example: initial = [a] and sacc.Result =
          // [s] give [a; s].
          leading = initial;
        }
        else
        {
          global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.VariableDeclarations, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> varsOpt = vacc;
          global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> start = initial;
          // Value is read only on this branch, where vacc is known to be Some; reading it on the
          // null None value would throw.
          global::Vallavan.Folder.Folded<global::Vallavan.Syntax.VariableDeclarations, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> vars = varsOpt.Value;
          // Example: initial = [a] and vars.Result = [v1; v2] give leading = [a; v1; v2]; with
          // sacc.Result = [s] the method then returns [a; v1; v2; s].
          leading = global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(start, vars.Result);
        }
        // The statement's entries come last whichever branch ran, so the relative order of prefix,
        // declarations and statement never changes.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(leading, sacc.Result);
      }
    }

    /// <summary>
    /// Works like TypeDefinitionPassThrough, but for a node with an optional identifier. Whether
    /// idOpt is Some or None, the result is the type definition child's folded sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OptionalIdentifierPassThrough : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Empty internal constructor; Instance holds the one object created here.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal OptionalIdentifierPassThrough()
      {
      }
      /// <summary>
      /// Takes three arguments in a single call through the optimized closure base; neither ctx nor
      /// idOpt is read.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier> idOpt, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      tdacc)
      {
        // Returned unchanged, so an absent identifier neither adds nor removes entries.
        return tdacc.Result;
      }
      /// <summary>
      /// The class holds no state, so this single shared instance serves every call.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierPassThrough Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierPassThrough();
    }

    /// <summary>
    /// First stage of the procedure callback. It takes the context path, the folded annotation
    /// list, the ProcedureScope, the Identifier and the folded parameter declaration, and returns a
    /// function still waiting for the folded optional return type and the positions. No entries are
    /// computed at this stage; the joining happens when the returned function is applied.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedureCurryFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Syntax.ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>>
    {
      // Empty internal constructor; callers obtain the factory through Instance.
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ProcedureCurryFactory()
      {
      }
      // Returns a new closure on each call, so each procedure node keeps its own captured
      // arguments. The returned value is a two-argument optimized closure, so the caller can
      // supply rtoacc and p together instead of one at a time.
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> Invoke(global::Vallavan.Semantics.NodePath
      ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      annoacc, global::Vallavan.Syntax.ProcedureScope ps, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      pdacc)
      {
        // Passes this factory along with all five arguments. The later result is built from
        // annoacc and pdacc among these, together with the return type supplied at the second
        // stage.
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedurePartialApplication(this, ctx, annoacc, ps, id, pdacc);
      }
      // Holds no per-call state, so one shared instance serves every procedure node.
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureCurryFactory Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureCurryFactory();
    }

    /// <summary>
    /// Second stage of the procedure callback, holding the five arguments captured by
    /// ProcedureCurryFactory. Applying it to the folded return type and the positions yields the
    /// procedure's entries in the fixed order annotations, parameters, return type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedurePartialApplication : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Reference to the factory that created this closure, set by the constructor and hidden from
      /// debugger views.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureCurryFactory Factory;
      /// <summary>
      /// Context path of the procedure node as passed to the first stage.
      /// </summary>
      public global::Vallavan.Semantics.NodePath ctx;
      /// <summary>
      /// Folded annotation list; its Result supplies the first entries of the output.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      annoacc;
      /// <summary>
      /// ProcedureScope captured from the first stage; the constructor stores its ps parameter here
      /// under the name Scope.
      /// </summary>
      public global::Vallavan.Syntax.ProcedureScope Scope;
      /// <summary>
      /// Identifier of the procedure as passed to the first stage.
      /// </summary>
      public global::Vallavan.Syntax.Identifier id;
      /// <summary>
      /// Folded parameter declaration; its Result follows the annotations' entries in the output.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      pdacc;
      /// <summary>
      /// Only stores references and enumerates none of the folded results, so building this closure
      /// does no sequence work.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ProcedurePartialApplication(global::Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureCurryFactory factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      annoacc, global::Vallavan.Syntax.ProcedureScope ps, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      pdacc)
      {
        // Each field takes its constructor argument directly, with no validation, so a null
        // argument is stored as null.
        this.Factory = factory;
        this.ctx = ctx;
        this.annoacc = annoacc;
        this.Scope = ps;
        this.id = id;
        this.pdacc = pdacc;
      }
      /// <summary>
      /// Completes the seven-argument call. The result is built from the two captured folded values
      /// and rtoacc; p does not change it.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      rtoacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        // The captured fields are read into locals before the result is built; the output still
        // refers to the same folded objects.
        global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        annotations = this.annoacc;
        global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        parameters = this.pdacc;
        // The inner append joins annotations and parameters, and the outer append adds the return
        // type. Example: annotations [n], parameters [q1; q2] and return type [r] give [n; q1; q2;
        // r]; nothing is enumerated until the caller walks the result.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(annotations.Result,
        parameters.Result), rtoacc.Result);
      }
    }

    /// <summary>
    /// A one-argument function that returns the sequence fixed at construction whatever context
    /// path it is given.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantSequenceFunction : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// The constant result, hidden from debugger views; it is set only by the constructor.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>
      initial;
      /// <summary>
      /// Stores the reference without enumerating it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantSequenceFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }
      /// <summary>
      /// Returns the same reference on every call, so every caller shares one sequence object
      /// rather than receiving a copy.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx)
      {
        return this.initial;
      }
    }

    /// <summary>
    /// Combines two folded procedure declarations into one sequence: the first declaration's
    /// entries, then the second's. Example: pd1acc.Result = [x] and pd2acc.Result = [y; z] give [x;
    /// y; z]; ctx plays no part.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedureSequenceAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ProcedureDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ProcedureDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ProcedureSequenceAppender()
      {
      }
      /// <summary>
      /// Takes three arguments in one call through the optimized closure base.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ProcedureDeclaration,
      global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      pd1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ProcedureDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
      pd2acc)
      {
        // Seq.append defers both inputs. Repeated use across a list of procedures builds a nested
        // chain of appended sequences, which is walked lazily when the final result is enumerated.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(pd1acc.Result,
        pd2acc.Result);
      }
      /// <summary>
      /// The class holds no state, so one shared instance serves every pair of declarations.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureSequenceAppender Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureSequenceAppender();
    }

    [global::System.Serializable]
    internal sealed partial class ProcedureDeclarationFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Vallavan.Syntax.ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>,
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      // Empty internal constructor. The base type fixes the callback's shape: a context path, a
      // ProcedureDeclaration, the folded procedure header tuple (annotations, scope, identifier,
      // parameter declaration, optional return type, positions), an optional folded body tuple
      // (optional declarations, statement, positions), and positions. It produces the same entry
      // sequence type as the other callbacks.
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ProcedureDeclarationFolder()
      {
      }
    }
  }

}
