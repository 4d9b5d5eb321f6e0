/*
 * Joins the statement sequences collected by a fold over syntax into one lazily appended sequence,
 * and builds function values that give back a folded result. ColoringState is a two-argument F#
 * function whose Invoke appends its own stored accumulators, then the two values it receives.
 * ReferenceBindingFactory is a five-argument function with no fields, shared through Instance,
 * that stores its arguments in a new ReferenceBinding. ReferenceBinding is a one-argument function
 * over a position array whose call yields the Result of the folded value it holds. Each element of
 * these sequences pairs a NodePath with an optional VariableDeclarations, a Statement and a
 * position array.
 */
namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class CodeColoring
  {
    internal sealed partial class ColoringState : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Labels, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      // Direct two-argument call of the function. lsacc is an optional folded labels value and
      // cacc is a folded value over variable declarations, a procedure declaration, an event
      // declaration and positions. The returned sequence puts the results held in this instance
      // ahead of the results of these two arguments.
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Labels, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> lsacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> cacc)
      {
        // pacc is the only stored accumulator read without a None check, so it must be set before
        // Invoke runs. Its Result starts the sequence.
        global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> result = this.pacc.Result;
        // F# represents an FSharpOption of None as null, so each of these checks skips an absent
        // accumulator instead of reading Value on it.
        if (this.dscacc != null)
        {
          // SeqModule.Append only builds a lazy concatenation and enumerates nothing here. The
          // inner sequences are walked in the order they were appended, and only when the caller
          // enumerates the result.
          result = global::Microsoft.FSharp.Collections.SeqModule.Append(result, this.dscacc.Value.Result);
        }

        // rpeacc comes after dscacc. Changing the order of these blocks changes the order in which
        // callers see the statements.
        if (this.rpeacc != null)
        {
          result = global::Microsoft.FSharp.Collections.SeqModule.Append(result, this.rpeacc.Value.Result);
        }

        // reacc is the last of the stored optional accumulators. It goes before both call
        // arguments.
        if (this.reacc != null)
        {
          result = global::Microsoft.FSharp.Collections.SeqModule.Append(result, this.reacc.Value.Result);
        }

        // The lsacc argument is optional in the same way as the stored values, and a None value
        // adds nothing.
        if (lsacc != null)
        {
          result = global::Microsoft.FSharp.Collections.SeqModule.Append(result, lsacc.Value.Result);
        }

        // cacc is not optional and always comes last. For example, if dscacc and lsacc are None
        // and the others are present, the result enumerates pacc, rpeacc, reacc and then cacc. If
        // all four optional values are None, it is just pacc followed by cacc.
        return global::Microsoft.FSharp.Collections.SeqModule.Append(result, cacc.Result);
      }
    }

    /// <summary>
    /// Five-argument function that takes a node path, an integer id, a name, an object reference
    /// and a folded value, and returns a ReferenceBinding. It holds no fields, so a single shared
    /// instance gives the same behaviour for every call.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class ReferenceBindingFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>
    {
      // The constructor sets up no state. The static Instance below is created with it.
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReferenceBindingFactory()
      {
      }

      // Direct five-argument call. It only stores its arguments, so reading rebacc.Result is put
      // off until the returned function is called with a position array.
      [global::System.Diagnostics.DebuggerNonUserCode()]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Syntax.ObjectReference oref, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> rebacc)
      {
        // Passes itself as the factory, so every binding it makes points back to this shared
        // object.
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReferenceBinding(this, ctx, id, name, oref, rebacc);
      }

      // Static readonly single instance, created once when the class is initialized. Sharing it
      // works because the factory keeps no per-call data.
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReferenceBindingFactory Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReferenceBindingFactory();
    }

    /// <summary>
    /// One-argument F# function from a position array to a statement sequence. It holds the five
    /// values the factory received, plus the factory itself. Its fields are public and assignable,
    /// so a later Invoke reads whatever rebacc holds at that moment.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class ReferenceBinding : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Hidden from debugger variable windows. It points back to the factory that built this
      /// binding.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReferenceBindingFactory Factory;
      /// <summary>
      /// ctx, id, name and oref keep the first four factory arguments in order. Nothing checks
      /// them, so a null name or oref is stored as it is.
      /// </summary>
      public global::Vallavan.Semantics.NodePath ctx;
      public int id;
      public string name;
      public global::Vallavan.Syntax.ObjectReference oref;
      /// <summary>
      /// Folded value whose Result Invoke returns. Its fold input is a tuple of a property,
      /// optional dataset changes, optional page extension details, optional rendering, optional
      /// labels and the declaration context.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> rebacc;

      /// <summary>
      /// Copies each argument into the matching field without checks. A null value is kept, and it
      /// shows up only when code later reads that field.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReferenceBinding(global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReferenceBindingFactory factory, global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Syntax.ObjectReference oref, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> rebacc)
      {
        this.Factory = factory;
        this.ctx = ctx;
        this.id = id;
        this.name = name;
        this.oref = oref;
        this.rebacc = rebacc;
      }

      /// <summary>
      /// The result comes from rebacc alone, and the position array p does not change it. Two calls
      /// with different positions therefore give the same output as long as rebacc is not
      /// reassigned in between.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        // Nothing is copied or enumerated here. The caller gets the sequence as the folded value
        // exposes it, including any laziness from the appends made when it was built.
        return this.rebacc.Result;
      }
    }
  }
}
