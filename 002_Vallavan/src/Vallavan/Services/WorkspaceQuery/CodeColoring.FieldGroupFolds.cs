/*
 * Builds lazily joined sequences of tuples, each holding a NodePath, an optional
 * VariableDeclarations, a Statement and an ImmutableArray of Position, from the Result of Folded
 * values defined in Vallavan.Folder. Most callbacks take a NodePath first, then Folded
 * accumulators, and sometimes a Position array. Each answers by passing one Result on unchanged or
 * by joining two Results with Seq.append, where the argument given first comes first in the
 * output. None of the shown Invoke bodies reads the NodePath; at most it is stored in a closure.
 * The classes without fields are reached through one static readonly instance each, while
 * ConstantSeqFunc, FieldGroupBinding and ColoredNodesClosure keep per-call values in public
 * fields. FieldGroupBinder and FieldGroupModificationBinder take all arguments but the Position
 * array and return a closure that waits for it.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    #nullable disable

    public static partial class CodeColoring
    {
        internal sealed partial class SystemFieldSequenceFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.SystemField, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// Three-argument Invoke used by OptimizedClosures.FSharpFunc when all arguments arrive
            /// together, so no intermediate closures are built. sfacc is Folded over one
            /// SystemField and sfsacc over an FSharpList of SystemField. ctx is accepted but not
            /// read, so the output depends only on the two Results. Worked order: if sfacc.Result
            /// yields a, b and sfsacc.Result yields c, the returned sequence yields a, b, c.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.SystemField, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> sfacc, Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> sfsacc)
            {
                // Seq.append reads both Result values now but enumerates neither until the caller
                // iterates the returned sequence, so errors raised while producing items show up
                // only then. Seq.append throws ArgumentNullException if either Result is null, and
                // with nullable checks disabled here the compiler gives no warning about that.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(sfacc.Result, sfsacc.Result);
            }

            /// <summary>
            /// The class has no fields, so this one shared object can serve every call without one
            /// call's data leaking into another.
            /// </summary>
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.SystemFieldSequenceFactory SystemFieldsInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.SystemFieldSequenceFactory();
        }

        /// <summary>
        /// Joins the sequence for an Identifier child with the sequence for a Property child.
        /// Serializable lets an instance be serialized along with any serializable object graph
        /// that references it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierPropertyAppender8 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// Holds no state, so the constructor has nothing to set up. The shared
            /// IdentifierPropertyInstance below is built with it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IdentifierPropertyAppender8()
            {
            }

            /// <summary>
            /// Four arguments: ctx, the Identifier accumulator, the Property accumulator and the
            /// Position array p. Neither ctx nor p is read, so two calls with different positions
            /// but the same accumulators produce sequences with the same items in the same order.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> idacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // Identifier items come before Property items. Swapping the two arguments would
                // change the order that consumers of the joined sequence see. A null Result on
                // either side makes Seq.append throw.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(idacc.Result, pacc.Result);
            }

            /// <summary>
            /// Single shared instance. This is safe to reuse because Invoke keeps nothing between
            /// calls.
            /// </summary>
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyAppender8 IdentifierPropertyInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyAppender8();
        }

        /// <summary>
        /// Callback for a Field node that passes the Field child's result through without adding to
        /// it or joining it with anything.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Field, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// Stateless; the constructor only serves the static FieldInstance below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldSelector()
            {
            }

            /// <summary>
            /// ctx and the Position array p are both ignored. The output is the Field accumulator's
            /// Result alone.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Field, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> facc, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // Returns the Result reference as it is, with no wrapping and no Seq.append. A
                // null Result is therefore passed on here without error, unlike in the appending
                // callbacks, where it throws.
                return facc.Result;
            }

            /// <summary>
            /// Shared instance. The class has no fields, so one object serves every call.
            /// </summary>
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldSelector FieldInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldSelector();
        }

        /// <summary>
        /// Single-argument function from NodePath to a fixed sequence. It derives from plain
        /// FSharpFunc because it takes only one argument. It holds a value, so unlike the stateless
        /// callbacks it has no shared static instance and each needed sequence gets its own object.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantSeqFunc : global::Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// The sequence returned by every Invoke call, hidden from debugger variable windows.
            /// It is a public mutable field, so assigning to it changes what later calls return.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;

            /// <summary>
            /// Stores the given reference without a null check or copy. A null initial makes every
            /// Invoke return null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConstantSeqFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Ignores ctx entirely. For example, with f = new ConstantSeqFunc(s), both f.Invoke(x)
            /// and f.Invoke(y) return the same reference s, and enumerating it twice enumerates s
            /// twice.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins the results of two FieldGroup children into one sequence. Unlike the
        /// Identifier/Property and Field callbacks, it takes no Position array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroup, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroup, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// Stateless; the constructor only backs the static FieldGroupInstance below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldGroupAppender2()
            {
            }

            /// <summary>
            /// Both accumulators are Folded over FieldGroup. ctx is accepted but not read, so the
            /// output depends only on fg1acc and fg2acc.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroup, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fg1acc, Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroup, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fg2acc)
            {
                // fg1acc items come first, then fg2acc items. For example, [a] and [b; c] give a,
                // b, c. Either Result being null makes Seq.append throw.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(fg1acc.Result, fg2acc.Result);
            }

            /// <summary>
            /// Shared instance, reusable because the class keeps no per-call data.
            /// </summary>
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupAppender2 FieldGroupInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupAppender2();
        }

        /// <summary>
        /// Five-argument curried callback whose result is itself a function from a Position array
        /// to the sequence. In effect, the Position array is a sixth argument that is deferred
        /// until the returned FieldGroupBinding is invoked.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupBinder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.FSharpOption<int>, Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>>
        {
            /// <summary>
            /// Stateless; per-call values are kept in the FieldGroupBinding objects it creates, not
            /// in the binder.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldGroupBinder()
            {
            }

            /// <summary>
            /// Takes ctx, the optional int no, the Identifier id, an accumulator over an FSharpList
            /// of Identifier, and a Property accumulator. Nothing is computed here, and neither
            /// accumulator's Result is read until the returned closure is invoked.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::Microsoft.FSharp.Core.FSharpOption<int> no, Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc)
            {
                // Passes this as the factory and captures all five arguments as given. Of these,
                // FieldGroupBinding.Invoke reads only fieldsacc and pacc.
                return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupBinding(this, ctx, no, id, fieldsacc, pacc);
            }

            /// <summary>
            /// One shared binder. Each Invoke still allocates a new FieldGroupBinding, since those
            /// hold per-call values.
            /// </summary>
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupBinder FieldGroupBinderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupBinder();
        }

        /// <summary>
        /// Closure returned by FieldGroupBinder.Invoke. It holds the five earlier arguments until
        /// the Position array is supplied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupBinding : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// Back-reference to the binder that created this closure. It is hidden from debugger
            /// views, and Invoke does not read it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupBinder Factory;

            /// <summary>
            /// NodePath from the binder call. It is stored but not read by Invoke.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            /// <summary>
            /// Optional int from the binder call, stored as received. In F#'s .NET representation,
            /// None is null. Invoke does not read it.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<int> no;

            /// <summary>
            /// Identifier from the binder call. It is stored but not read by Invoke.
            /// </summary>
            public Vallavan.Syntax.Identifier id;

            /// <summary>
            /// Accumulator over the FSharpList of Identifier. Its Result forms the first part of
            /// the output.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc;

            /// <summary>
            /// Property accumulator. Its Result forms the part that follows the identifier-list
            /// items.
            /// </summary>
            public global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc;

            /// <summary>
            /// Copies each argument reference into the matching field without validating it, so a
            /// null accumulator shows up only when Invoke reads its Result.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldGroupBinding(global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupBinder factory, Vallavan.Semantics.NodePath ctx, global::Microsoft.FSharp.Core.FSharpOption<int> no, Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc)
            {
                // The order of assignment has no effect, since each field is set from its own
                // parameter.
                Factory = factory;
                this.ctx = ctx;
                this.no = no;
                this.id = id;
                this.fieldsacc = fieldsacc;
                this.pacc = pacc;
            }

            /// <summary>
            /// p is not read. Every call builds a new appended sequence over the same two Results,
            /// so two different Position arrays give sequences with identical items.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // Reads fieldsacc.Result and pacc.Result at call time, but enumerates their items
                // only when the caller iterates. Identifier-list items come before Property items,
                // and a null Result makes Seq.append throw.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(fieldsacc.Result, pacc.Result);
            }
        }

        /// <summary>
        /// Like FieldGroupBinder, but it also takes an Identifier accumulator and a
        /// FieldGroupModification, and returns a ColoredNodesClosure that waits for the Position
        /// array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupModificationBinder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Syntax.FieldGroupModification, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>>
        {
            // Stateless; per-call values go into the ColoredNodesClosure objects it creates.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldGroupModificationBinder()
            {
            }

            // Argument order is ctx, aidacc, fgm, fieldsacc, pacc. Because fgm comes between the
            // accumulators, any partial application has to supply it third.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> aidacc, Vallavan.Syntax.FieldGroupModification fgm, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc)
            {
                // Hands all five arguments, plus this as the binder, to a new ColoredNodesClosure.
                // No accumulator's Result is read at this point.
                return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ColoredNodesClosure(this, ctx, aidacc, fgm, fieldsacc, pacc);
            }

            // One shared binder. Each Invoke still allocates a fresh ColoredNodesClosure.
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupModificationBinder FieldGroupModificationBinderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupModificationBinder();
        }

        [global::System.Serializable]
        internal sealed partial class ColoredNodesClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// Back-reference to the FieldGroupModificationBinder that built this closure. It is
            /// hidden from debugger views.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupModificationBinder Binder;

            /// <summary>
            /// NodePath captured from the binder call.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            /// <summary>
            /// Accumulator over a single Identifier. FieldGroupBinding holds no equivalent field;
            /// this one is specific to the modification case.
            /// </summary>
            public global::Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> aidacc;

            /// <summary>
            /// The FieldGroupModification from the binder call. It is stored under a name that
            /// differs from the constructor parameter fgm.
            /// </summary>
            public global::Vallavan.Syntax.FieldGroupModification FieldGroupModification;

            /// <summary>
            /// Accumulator over an FSharpList of Identifier, with the same type as
            /// FieldGroupBinding.fieldsacc.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc;

            /// <summary>
            /// Property accumulator, captured as given.
            /// </summary>
            public global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc;

            /// <summary>
            /// Copies all six references into fields without null checks or copies, so later
            /// changes to a shared Folded object are visible through this closure.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ColoredNodesClosure(global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupModificationBinder binder, Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> aidacc, global::Vallavan.Syntax.FieldGroupModification fgm, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc)
            {
                // Each field is set from its own parameter, so the assignment order does not
                // matter.
                Binder = binder;
                this.ctx = ctx;
                this.aidacc = aidacc;
                FieldGroupModification = fgm;
                this.fieldsacc = fieldsacc;
                this.pacc = pacc;
            }
        }
    }
}
