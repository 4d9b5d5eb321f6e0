/*
 * Joins per-node result sequences held in Folded accumulators into one sequence, or passes a
 * single accumulator's sequence through. Each item pairs a NodePath with a triple of an optional
 * VariableDeclarations, a Statement and an ImmutableArray of Position. ConcatSequences2 and
 * PageSequenceMerger append the Result of each argument in a fixed order, so items from earlier
 * arguments are enumerated before those from later ones. QueryBodyAccessor, XmlPortAccessor and
 * PositionedPathsThunk each return one accumulator's Result unchanged. The four classes that hold
 * no state share one static Instance each, and every class derives from FSharpFunc, so it can be
 * passed wherever an F# function value of its shape is expected.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        /// <summary>
        /// Takes a NodePath and three accumulators, for Property, QueryElements and the variable,
        /// procedure and event declarations tuple, and returns their results joined into one
        /// sequence. It derives from the four-argument OptimizedClosures.FSharpFunc, so a caller
        /// holding all four arguments can make one Invoke call instead of applying them one at a
        /// time. It holds no fields, so one shared instance serves every call.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConcatSequences2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElements, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            // There is only one instance because the class has no state, so every caller can share
            // it without any effect between calls. Since the constructor is internal, code outside
            // the assembly must use this field rather than create its own copy.
            internal static readonly CodeColoring.ConcatSequences2 Instance = new CodeColoring.ConcatSequences2();

            // With DebuggerNonUserCode, a debugger set to Just My Code steps over this empty
            // constructor.
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConcatSequences2()
            {
            }

            // The result is built only from the Result of pacc, eacc and cacc; ctx plays no part
            // in it. Nothing is enumerated here, because the appends in the body only describe a
            // sequence that is read later.
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElements, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> eacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> cacc)
            {
                // The inner Append puts pacc before eacc, and the outer one puts that pair before
                // cacc, giving property items, then query element items, then declaration items.
                // For example, pacc yielding [a], eacc yielding [b, c] and cacc yielding [d] gives
                // a, b, c, d. Seq.append is lazy, so no source is read until the result is
                // enumerated, and enumerating it twice reads every source twice. If a caller
                // relies on property items coming first, this nesting must keep that order.
                return Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(pacc.Result, eacc.Result), (System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>)cacc.Result);
            }
        }

        /// <summary>
        /// Five-argument function that gives back the Result of the folded query body accumulator
        /// qbacc. It matches the shape a caller expects for a node that carries a NodePath, a
        /// number, a name, that accumulator and a Position array. It derives from the five-argument
        /// OptimizedClosures.FSharpFunc, so all arguments can be passed in one Invoke call.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryBodyAccessor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.QueryElements, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// This is the one shared instance. The class holds no fields, so sharing it is the
            /// same as building a new one for each call.
            /// </summary>
            internal static readonly CodeColoring.QueryBodyAccessor Instance = new CodeColoring.QueryBodyAccessor();

            /// <summary>
            /// DebuggerNonUserCode lets the debugger skip this empty constructor when Just My Code
            /// is on.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QueryBodyAccessor()
            {
            }

            /// <summary>
            /// Only qbacc feeds the return value. The sequence already built for the query body
            /// becomes the result for the whole node, with nothing added before or after it.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.QueryElements, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> qbacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // This returns the accumulator's Result as it is, without wrapping or copying it.
                // A lazy sequence stays lazy, and enumerating the result enumerates that same
                // sequence.
                return qbacc.Result;
            }
        }

        /// <summary>
        /// Joins the results for the parts of a node: a required Property accumulator, an optional
        /// XmlPortSchema accumulator, an optional accumulator for a page-like tuple with layout,
        /// actions, declarations and an Identifier, and a required declarations accumulator.
        /// Optional parts that are absent add nothing, and the parts that are present keep a fixed
        /// order in the output. It derives from the four-argument OptimizedClosures.FSharpFunc, so
        /// all four accumulators can be passed in one Invoke call.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageSequenceMerger : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortSchema, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            // There is one shared instance, because the class has no state that could differ
            // between calls.
            internal static readonly CodeColoring.PageSequenceMerger Instance = new CodeColoring.PageSequenceMerger();

            // DebuggerNonUserCode marks this empty constructor so the debugger steps past it.
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageSequenceMerger()
            {
            }

            // The output order is property items, then schema items if present, then page items if
            // present, then declaration items. Each step wraps the sequence before it, so the work
            // is only described here and is done when the result is enumerated. ctx is not part of
            // the output.
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortSchema, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> sacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> rpacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> cacc)
            {
                // The property accumulator is required, so its Result always starts the sequence,
                // and the optional parts are appended to it.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> propertyResult = pacc.Result;
                // FSharp.Core represents None of an FSharpOption as null, so comparing with null
                // is how this checks whether a schema accumulator was given. When it is None, the
                // property result passes through unchanged. When it is Some, Value.Result is
                // appended after the property items.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> withSchemaResult = sacc == null
                    ? propertyResult
                    : Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(propertyResult, sacc.Value.Result);
                // This handles the optional page-like accumulator the same way as the schema: None
                // (null) leaves withSchemaResult as it is, and Some appends its Result. For
                // example, pacc yielding [a], sacc None and rpacc yielding [b] gives a, b here,
                // and a cacc of [c] then makes the final result a, b, c.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> withPageResult = rpacc == null
                    ? withSchemaResult
                    : Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(withSchemaResult, rpacc.Value.Result);
                // The declarations accumulator cacc is not optional, so it is always appended
                // last. Even when both options are None, the result is property items followed by
                // declaration items.
                return Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(withPageResult, cacc.Result);
            }
        }

        /// <summary>
        /// Five-argument function whose result is the Result of xbacc, the accumulator for a tuple
        /// of a Property, an optional XmlPortSchema, an optional page-like tuple and the
        /// declarations tuple. Because it derives from the five-argument
        /// OptimizedClosures.FSharpFunc, one Invoke call can pass a NodePath, a number, a name, the
        /// accumulator and a Position array together.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlPortAccessor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.XmlPortSchema>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            // The single shared instance, which is enough because the class keeps no fields.
            internal static readonly CodeColoring.XmlPortAccessor Instance = new CodeColoring.XmlPortAccessor();

            // DebuggerNonUserCode lets the debugger skip this empty constructor.
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal XmlPortAccessor()
            {
            }

            // The result for the whole node comes only from xbacc. The other arguments are
            // accepted so the signature fits what the caller expects, but they do not change the
            // sequence returned.
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.XmlPortSchema>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> xbacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // xbacc.Result is returned directly, so its items keep whatever order it already
                // had, and any laziness in it is kept.
                return xbacc.Result;
            }
        }

        /// <summary>
        /// Single-argument F# function that captures values when it is built and, when applied to a
        /// Position array, returns the Result of the captured table-like accumulator tbacc. Unlike
        /// the classes above, it keeps state in public fields, so a new instance is made for each
        /// set of captured values, and there is no shared Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositionedPathsThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            /// <summary>
            /// DebuggerBrowsable set to Never hides this field from the debugger's variable
            /// windows. The value is still stored, and the constructor still sets it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.WorkspaceQuery.CodeColoring.ColoringState2 coloringState;

            /// <summary>
            /// NodePath captured when the thunk is built, set once by the constructor.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            public int id;

            public string name;

            /// <summary>
            /// ObjectReference captured along with the other values and set by the constructor.
            /// </summary>
            public global::Vallavan.Syntax.ObjectReference bid;

            /// <summary>
            /// This is the accumulator Invoke reads from. It folds a tuple of a Property, Fields,
            /// Keys, optional FieldGroups and the declarations tuple into the same item sequence
            /// type the other classes return.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> tbacc;

            /// <summary>
            /// Every field is public and is set here, so code that changes a field after
            /// construction also changes what later Invoke calls see. No argument is checked for
            /// null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PositionedPathsThunk(global::Vallavan.Services.WorkspaceQuery.CodeColoring.ColoringState2 coloringState, global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Syntax.ObjectReference bid, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> tbacc)
            {
                // The constructor copies each argument into the field of the same name, in
                // declaration order.
                this.coloringState = coloringState;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.bid = bid;
                // tbacc is set last, and it is the one field Invoke reads. Keeping this assignment
                // is what makes the thunk return anything.
                this.tbacc = tbacc;
            }

            /// <summary>
            /// Applying the thunk to a Position array gives back the captured accumulator's Result.
            /// The array does not change the output, so two calls with different arrays return the
            /// same sequence object.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // This reads the field at call time, not when the thunk was built. If tbacc is
                // replaced between construction and Invoke, the new accumulator's Result is what
                // gets returned.
                return this.tbacc.Result;
            }
        }
    }
}
