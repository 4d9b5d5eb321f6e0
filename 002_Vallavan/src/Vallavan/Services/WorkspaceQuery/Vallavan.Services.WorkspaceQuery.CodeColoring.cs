/*
 * Supplies fixed callback objects, each an F# function value. Each callback takes a NodePath, a
 * Property, an Identifier and a Folded accumulator typed over one syntax type: Permission,
 * Expression, a TableRelation list, ViewExpression, an OrderByExpression list, a Condition list,
 * CalcFormula, an Identifier list or Identifier. Every callback returns the Result of the
 * accumulator it is handed, so a sequence of (NodePath, (optional VariableDeclarations, Statement,
 * positions)) tuples is passed up unchanged. The folders take all five arguments in one call
 * through the OptimizedClosures base. The two expression binders take five arguments and return a
 * second function that waits for the position array. Each folder and binder class shares one
 * Instance created by its static initializer.
 */
namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring {
    /// <summary>
    /// Five-argument F# function over the context path, the property, an identifier, an accumulator
    /// for a Permission and a position array. Deriving from the OptimizedClosures base lets a
    /// caller pass all five arguments in one Invoke rather than applying them one at a time. The
    /// Serializable attribute lets the runtime serializer handle its instances.
    /// </summary>
    [System.Serializable]
    internal sealed class PermissionFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        /// <summary>
        /// Empty constructor; DebuggerNonUserCode makes the debugger step over it. It is internal,
        /// so instances come only from inside the assembly, such as the shared Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal PermissionFolder()
        {}

        /// <summary>
        /// Runs when all five arguments arrive together. Only permacc decides the result: ctx,
        /// node, k and p are not read. Two calls with the same accumulator and different paths or
        /// positions therefore return the same sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k,
          Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> permacc,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // Hands the accumulator's Result up as this property's result. If that sequence is
            // empty, the property adds no tuples. p is never touched, so even a default
            // ImmutableArray passes through without error.
            return permacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.PermissionFolder Instance = new CodeColoring.PermissionFolder();
    }

    /// <summary>
    /// Takes the same first four argument types as the folders, but its fifth argument is a single
    /// Position and its result is a further F# function that still needs the position array. Use is
    /// a two-stage call: Invoke(ctx, node, k, eacc, epos) builds the function, and that function's
    /// Invoke(p) yields the tuple sequence.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionFolderBinder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Syntax.Position, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> {
        /// <summary>
        /// Empty constructor hidden from stepping by DebuggerNonUserCode; the static Instance is
        /// the shared object built with it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpressionFolderBinder()
        {}

        /// <summary>
        /// Wraps all five arguments in a new ExpressionFolderClosure, so each call allocates one
        /// object even though the binder is shared. Nothing is evaluated here: eacc.Result is read
        /// only once the returned function is applied to a position array.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k,
          Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc,
          Vallavan.Syntax.Position epos) {
            // Passes this binder as the factory, so the closure keeps a reference to the object
            // that made it.
            return new CodeColoring.ExpressionFolderClosure(this, ctx, node, k, eacc, epos);
        }

        // Fields
        internal static readonly CodeColoring.ExpressionFolderBinder Instance = new CodeColoring.ExpressionFolderBinder();
    }

    /// <summary>
    /// One-argument F# function holding the values given to ExpressionFolderBinder.Invoke. The
    /// constructor sets the public fields, and Invoke reads only eacc. DebuggerBrowsable(Never)
    /// keeps Factory out of debugger variable windows.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionFolderClosure : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        // Fields
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public CodeColoring.ExpressionFolderBinder Factory;
        /// <summary>
        /// Node path handed to the binder when this function was built.
        /// </summary>
        public Vallavan.Semantics.NodePath ctx;
        /// <summary>
        /// Property handed to the binder.
        /// </summary>
        public Vallavan.Syntax.Property node;
        /// <summary>
        /// Identifier handed to the binder as k, kept under the name Key.
        /// </summary>
        public Vallavan.Syntax.Identifier Key;
        /// <summary>
        /// Accumulator whose Result this function returns when applied.
        /// </summary>
        public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc;
        /// <summary>
        /// Single position from the binder's fifth argument; it is kept apart from the array that
        /// arrives later as p.
        /// </summary>
        public Vallavan.Syntax.Position epos;

        /// <summary>
        /// Copies each argument into its field. The function value keeps these references for as
        /// long as it is reachable.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpressionFolderClosure(CodeColoring.ExpressionFolderBinder factory, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k,
          Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc,
          Vallavan.Syntax.Position epos) {
            Factory = factory;
            this.ctx = ctx;
            this.node = node;
            // The parameter k is stored as Key, so code that reads the field must use that name.
            Key = k;
            this.eacc = eacc;
            this.epos = epos;
        }

        /// <summary>
        /// Applying the function to a position array returns the stored accumulator's Result. p,
        /// epos, ctx, node and Key do not change it. Example: if eacc.Result holds two tuples,
        /// calling Invoke with a three-element p or an empty p returns those same two tuples.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // The sequence is handed back as it is, so anything that runs when it is enumerated
            // runs at the caller's enumeration, not here.
            return eacc.Result;
        }
    }

    /// <summary>
    /// Has the same argument types and behaviour as ExpressionFolderBinder: five arguments, ending
    /// in one Position, give back a function of the position array. The two differ only in the
    /// closure class they create, so changing one does not change the other.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionFilterBinder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Syntax.Position, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> {
        /// <summary>
        /// Empty constructor skipped by the debugger; the shared Instance is built with it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpressionFilterBinder()
        {}

        /// <summary>
        /// Builds a new ExpressionFilterClosure around the five arguments on every call; the
        /// accumulator is not read until the returned function is applied.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k,
          Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc,
          Vallavan.Syntax.Position epos) {
            // Passes this binder in as the factory stored by the closure.
            return new CodeColoring.ExpressionFilterClosure(this, ctx, node, k, eacc, epos);
        }

        // Fields
        internal static readonly CodeColoring.ExpressionFilterBinder Instance = new CodeColoring.ExpressionFilterBinder();
    }

    /// <summary>
    /// One-argument function built by ExpressionFilterBinder, holding its five arguments in public
    /// fields. Invoke reads only eacc. Factory is hidden from debugger views by
    /// DebuggerBrowsable(Never).
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionFilterClosure : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        // Fields
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public CodeColoring.ExpressionFilterBinder Factory;
        /// <summary>
        /// Context path given to the filter binder.
        /// </summary>
        public Vallavan.Semantics.NodePath ctx;
        /// <summary>
        /// Property given to the filter binder.
        /// </summary>
        public Vallavan.Syntax.Property node;
        /// <summary>
        /// Identifier passed as k and stored as Key.
        /// </summary>
        public Vallavan.Syntax.Identifier Key;
        /// <summary>
        /// Accumulator whose Result is returned when the function is applied.
        /// </summary>
        public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc;
        /// <summary>
        /// Single position taken by the binder before the position array is supplied.
        /// </summary>
        public Vallavan.Syntax.Position epos;

        /// <summary>
        /// Stores every argument in its field; it does no checks, so null references are kept as
        /// given.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpressionFilterClosure(CodeColoring.ExpressionFilterBinder factory, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k,
          Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc,
          Vallavan.Syntax.Position epos) {
            Factory = factory;
            this.ctx = ctx;
            this.node = node;
            // Renames k to Key, as ExpressionFolderClosure does, so both closure types expose the
            // identifier under the same field name.
            Key = k;
            this.eacc = eacc;
            this.epos = epos;
        }

        /// <summary>
        /// Returns the stored accumulator's Result for any position array. Example: with an empty
        /// eacc.Result, every p, including a default array, yields an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // No filtering happens in this call: the sequence already in the accumulator is passed
            // on whole.
            return eacc.Result;
        }
    }

    /// <summary>
    /// Folder whose accumulator is typed over an F# list of TableRelation values, so one call
    /// covers the whole list rather than one call per relation. The result is the accumulator's
    /// Result.
    /// </summary>
    [System.Serializable]
    internal sealed class TableRelationListFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.TableRelation>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        /// <summary>
        /// Empty constructor skipped when stepping; the single Instance comes from it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal TableRelationListFolder()
        {}

        /// <summary>
        /// ctx, node, k and p are not read. An empty relation list gives whatever sequence its
        /// accumulator holds, with nothing added or removed.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k,
          Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.TableRelation>,
          System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
          Vallavan.Syntax.Statement,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> trsacc,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p
          ) {
            // Returns the accumulated tuples for the relation list unchanged.
            return trsacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.TableRelationListFolder Instance = new CodeColoring.TableRelationListFolder();
    }

    /// <summary>
    /// Folder for a ViewExpression accumulator; its shape matches PermissionFolder except for the
    /// syntax type carried by Folded.
    /// </summary>
    [System.Serializable]
    internal sealed class ViewExpressionFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.ViewExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        /// <summary>
        /// Empty constructor; DebuggerNonUserCode keeps it out of step-through.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ViewExpressionFolder()
        {}

        /// <summary>
        /// The identifier parameter is named s here rather than k, but it sits in the same third
        /// position and is not read. Only veacc affects the result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
          Vallavan.Syntax.Statement,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          > Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier s,
          Vallavan.Folder.Folded<Vallavan.Syntax.ViewExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> veacc,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p
          ) {
            // Passes the view expression accumulator's Result through as this property's tuples.
            return veacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.ViewExpressionFolder Instance = new CodeColoring.ViewExpressionFolder();
    }

    /// <summary>
    /// Folder whose accumulator is typed over an F# list of OrderByExpression values; one call
    /// returns the Result built for the whole list.
    /// </summary>
    [System.Serializable]
    internal sealed class OrderByListFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.OrderByExpression>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        /// <summary>
        /// Empty constructor used once, for the shared Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal OrderByListFolder()
        {}

        /// <summary>
        /// Result depends on obesacc alone. The same accumulator returns the same sequence whatever
        /// path, property, identifier or positions come with it.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
          Vallavan.Syntax.Statement,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          > Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier s,
          Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.OrderByExpression>,
          System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
            Vallavan.Syntax.Statement,
            System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          >
          > obesacc,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p
          ) {
            // Returns the order-by accumulator's sequence as given. If it is empty, the property
            // contributes no tuples.
            return obesacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.OrderByListFolder Instance = new CodeColoring.OrderByListFolder();
    }

    /// <summary>
    /// Folder whose accumulator is typed over an F# list of Condition values, returning that
    /// accumulator's Result for the property.
    /// </summary>
    [System.Serializable]
    internal sealed class ConditionListFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        /// <summary>
        /// Empty constructor skipped by the debugger.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ConditionListFolder()
        {}

        /// <summary>
        /// Takes the five arguments in one call. leacc is the only one read, so the condition
        /// list's order or length matters only through what the accumulator already holds.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
          Vallavan.Syntax.Statement,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          > Invoke(Vallavan.Semantics.NodePath ctx,
            Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier s,
            Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>,
            System.Collections.Generic.IEnumerable<
            System.Tuple<
            Vallavan.Semantics.NodePath,
            System.Tuple<
            Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
              Vallavan.Syntax.Statement,
              System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
            >
            >
            >
            > leacc,
            System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p
          ) {
            // Passes the condition list's collected tuples upward unchanged.
            return leacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.ConditionListFolder Instance = new CodeColoring.ConditionListFolder();
    }

    /// <summary>
    /// Folder for a CalcFormula accumulator, with the same argument layout as the other direct
    /// folders.
    /// </summary>
    [System.Serializable]
    internal sealed class CalcFormulaFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.CalcFormula, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        /// <summary>
        /// Empty constructor; the shared Instance below is built from it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal CalcFormulaFolder()
        {}

        /// <summary>
        /// Only cfacc is read. ctx, node, k and p pass through the call without effect.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
          Vallavan.Syntax.Statement,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          > Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k,
          Vallavan.Folder.Folded<Vallavan.Syntax.CalcFormula, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cfacc,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // Returns the calc formula accumulator's Result as the property's sequence.
            return cfacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.CalcFormulaFolder Instance = new CodeColoring.CalcFormulaFolder();
    }

    /// <summary>
    /// Folder whose accumulator is typed over an F# list of Identifier values. It returns the
    /// Result collected for that list.
    /// </summary>
    [System.Serializable]
    internal sealed class IdentifierListFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
        /// <summary>
        /// Empty constructor skipped when stepping in the debugger.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal IdentifierListFolder()
        {}

        /// <summary>
        /// The third argument s is an Identifier, and the accumulator also covers a list of
        /// Identifier values; neither s nor p changes the output, which comes only from fieldsacc.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
          Vallavan.Syntax.Statement,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          > Invoke(Vallavan.Semantics.NodePath ctx,
          Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier s,
          Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>,
          System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
            Vallavan.Syntax.Statement,
            System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          >
          > fieldsacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p
          ) {
            // Passes up the identifier list accumulator's sequence. With an empty list, the result
            // is whatever that accumulator holds.
            return fieldsacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.IdentifierListFolder Instance = new CodeColoring.IdentifierListFolder();
    }

    /// <summary>
    /// Folder for an accumulator over a single Identifier, as opposed to IdentifierListFolder's
    /// list. Its type arguments span several lines but keep the same five-argument, one-result
    /// shape as the other folders.
    /// </summary>
    [System.Serializable]
    internal sealed class IdentifierFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
Vallavan.Semantics.NodePath,
Vallavan.Syntax.Property,
Vallavan.Syntax.Identifier,
Vallavan.Folder.Folded<
  Vallavan.Syntax.Identifier,
  System.Collections.Generic.IEnumerable<
    System.Tuple<
      Vallavan.Semantics.NodePath,
      System.Tuple<
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
        Vallavan.Syntax.Statement,
        System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
      >
    >
  >
>,
System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,
System.Collections.Generic.IEnumerable<
  System.Tuple<
    Vallavan.Semantics.NodePath,
    System.Tuple<
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
      Vallavan.Syntax.Statement,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
    >
  >
>
> {
        /// <summary>
        /// Empty constructor; DebuggerNonUserCode keeps the debugger from stepping into it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal IdentifierFolder()
        {}

        /// <summary>
        /// Both s and the accumulator's syntax type are Identifier, but only idacc is read. The
        /// returned sequence is that accumulator's Result for any path, property or position array.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<
          System.Tuple<
          Vallavan.Semantics.NodePath,
          System.Tuple<
          Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
          Vallavan.Syntax.Statement,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
          >
          >
          > Invoke(Vallavan.Semantics.NodePath ctx,
            Vallavan.Syntax.Property node,
            Vallavan.Syntax.Identifier s,
            Vallavan.Folder.Folded<Vallavan.Syntax.Identifier,
          System.Collections.Generic.IEnumerable<
            System.Tuple<
            Vallavan.Semantics.NodePath,
            System.Tuple<
            Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>,
              Vallavan.Syntax.Statement,
              System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
            >
            >
            >
          > idacc,
          System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p
          ) {
            // Returns the single identifier's collected tuples unchanged to the enclosing fold.
            return idacc.Result;
        }

        // Fields
        internal static readonly CodeColoring.IdentifierFolder Instance = new CodeColoring.IdentifierFolder();
    }
}
