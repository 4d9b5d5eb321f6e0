/*
 * Supplies the callbacks that a fold over the syntax tree calls at each node to combine results.
 * Every result is a sequence of tuples pairing a NodePath with an optional VariableDeclarations, a
 * Statement and an array of positions. Each class derives from an F# closure type and overrides
 * Invoke so that all its arguments arrive in one call. One-child callbacks return the child's
 * Folded.Result unchanged, two-child callbacks concatenate both children's results with
 * Seq.append, and one callback returns a sequence captured at construction. None of the Invoke
 * bodies here reads the node path, positioning, position or keyword arguments, so results depend
 * only on the child accumulators.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Semantics;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        internal sealed partial class ControlChangeSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<ControlChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            /// <summary>
            /// Passes a control-change node's accumulated result through unchanged, so this node
            /// adds no entries beyond what its child fold produced; ctx is not read.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<ControlChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> ccacc)
            {
                return ccacc.Result;
            }

            /// <summary>
            /// A single shared instance is enough because the class holds no fields, so the fold
            /// can reuse it for every control-change node without allocating a closure per call.
            /// </summary>
            internal static readonly ControlChangeSelector ControlChangeSelectorInstance = new ControlChangeSelector();
        }

        [Serializable]
        internal sealed class ConcreteActionChangeSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            /// <summary>
            /// Marked as non-user code so the debugger steps over this empty constructor when Just
            /// My Code is enabled; the same applies to the other constructors here.
            /// </summary>
            [DebuggerNonUserCode]
            internal ConcreteActionChangeSelector()
            {
            }

            /// <summary>
            /// Returns the child's result as is. The position array p is not consulted, so entries
            /// keep whatever positions the child fold already recorded.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<ConcreteActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> cacacc, ImmutableArray<Position> p)
            {
                return cacacc.Result;
            }

            /// <summary>
            /// Stateless, so this one instance can be handed to the fold for every concrete action
            /// change.
            /// </summary>
            internal static readonly ConcreteActionChangeSelector ConcreteActionChangeSelectorInstance = new ConcreteActionChangeSelector();
        }

        [Serializable]
        internal sealed class IdentifierPageActionAppender : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<PageAction, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal IdentifierPageActionAppender()
            {
            }

            /// <summary>
            /// Joins the identifier's results with the page action's results; ctx and Positioning p
            /// are not read.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Positioning p, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> aidacc, Folded<PageAction, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> paacc)
            {
                // Seq.append is lazy, so neither input is enumerated here, and enumerating the
                // result yields all identifier entries before all page-action entries. For
                // example, if aidacc.Result yields [a] and paacc.Result yields [b, c], callers see
                // a, b, c; swapping the arguments would put b and c first.
                return SeqModule.Append(aidacc.Result, paacc.Result);
            }

            /// <summary>
            /// Shared instance; the class has no fields, so reuse across nodes cannot carry state
            /// between calls.
            /// </summary>
            internal static readonly IdentifierPageActionAppender IdentifierPageActionAppenderInstance = new IdentifierPageActionAppender();
        }

        [Serializable]
        internal sealed class IdentifierPropertyAppender6 : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal IdentifierPropertyAppender6()
            {
            }

            /// <summary>
            /// Concatenates the identifier entries ahead of the property entries. It follows the
            /// same pattern as the page-action appender but takes no Positioning argument.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> aidacc, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc)
            {
                return SeqModule.Append(aidacc.Result, pacc.Result);
            }

            internal static readonly IdentifierPropertyAppender6 IdentifierPropertyAppenderInstance = new IdentifierPropertyAppender6();
        }

        [Serializable]
        internal sealed class IdentifierListAppender4 : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<FSharpList<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal IdentifierListAppender4()
            {
            }

            /// <summary>
            /// Identifier entries come first, followed by the entries already accumulated for the
            /// identifier list; psng and ctx are not read.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Positioning psng, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> aidacc, Folded<FSharpList<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> idsacc)
            {
                return SeqModule.Append(aidacc.Result, idsacc.Result);
            }

            internal static readonly IdentifierListAppender4 IdentifierListAppenderInstance = new IdentifierListAppender4();
        }

        /// <summary>
        /// Wraps a sequence fixed at construction and returns it for any node path, which lets a
        /// fold step yield a constant result regardless of where it is applied.
        /// </summary>
        [Serializable]
        internal sealed class ConstantSequenceFunction4 : FSharpFunc<NodePath, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            /// <summary>
            /// Assigned once by the constructor and read by Invoke. It is hidden from the
            /// debugger's variable view.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> initial;

            [DebuggerNonUserCode]
            internal ConstantSequenceFunction4(IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// ctx is ignored, so every path gets the very same sequence object, which is shared by
            /// all callers. Whatever initial held at construction, including null, is returned as
            /// is.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Combines the results of two action-change children of the same node into one sequence.
        /// </summary>
        [Serializable]
        internal sealed class ActionChangeAppender2 : OptimizedClosures.FSharpFunc<NodePath, Folded<ActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<ActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal ActionChangeAppender2()
            {
            }

            /// <summary>
            /// The first child's entries come before the second's. Each join adds one more layer of
            /// appended sequences, and those layers are walked only when the final result is
            /// enumerated.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<ActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> ac1acc, Folded<ActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> ac2acc)
            {
                return SeqModule.Append(ac1acc.Result, ac2acc.Result);
            }

            /// <summary>
            /// Shared, field-free instance reused for every pair of action changes.
            /// </summary>
            internal static readonly ActionChangeAppender2 ActionChangeAppenderInstance = new ActionChangeAppender2();
        }

        [Serializable]
        internal sealed class ActionChangeSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<ActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal ActionChangeSelector()
            {
            }

            /// <summary>
            /// Forwards the single action-change child's result unchanged and adds nothing of its
            /// own.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<ActionChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> acacc)
            {
                return acacc.Result;
            }

            internal static readonly ActionChangeSelector ActionChangeSelectorInstance = new ActionChangeSelector();
        }

        [Serializable]
        internal sealed class ConcreteViewChangeSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteViewChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal ConcreteViewChangeSelector()
            {
            }

            /// <summary>
            /// Works like ConcreteActionChangeSelector: it returns the child's result and reads
            /// neither ctx nor the position array p.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<ConcreteViewChange, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> cvcacc, ImmutableArray<Position> p)
            {
                return cvcacc.Result;
            }

            /// <summary>
            /// Single shared instance; the class carries no state.
            /// </summary>
            internal static readonly ConcreteViewChangeSelector ConcreteViewChangeSelectorInstance = new ConcreteViewChangeSelector();
        }

        [Serializable]
        internal sealed class OptionalIdentifierViewAppender2 : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal OptionalIdentifierViewAppender2()
            {
            }

            /// <summary>
            /// Appends the view list's entries after the optional identifier's entries. keywordId,
            /// p and ctx are not read, so the keyword identifier contributes no entries through
            /// this callback.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> idOptacc, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> viewacc, Identifier keywordId)
            {
                return SeqModule.Append(idOptacc.Result, viewacc.Result);
            }

            /// <summary>
            /// Reused for every such node because no fields are kept between calls.
            /// </summary>
            internal static readonly OptionalIdentifierViewAppender2 OptionalIdentifierViewAppenderInstance = new OptionalIdentifierViewAppender2();
        }

        [Serializable]
        internal sealed class IdentifierPropertyJoiner2 : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            [DebuggerNonUserCode]
            internal IdentifierPropertyJoiner2()
            {
            }

            /// <summary>
            /// Performs the same identifier-then-property concatenation as
            /// IdentifierPropertyAppender6, with the same signature and body. The two classes
            /// differ only in type identity, so either produces the same order of entries.
            /// </summary>
            public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> idacc, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc)
            {
                return SeqModule.Append(idacc.Result, pacc.Result);
            }

            /// <summary>
            /// Shared instance; like the others it holds no fields.
            /// </summary>
            internal static readonly IdentifierPropertyJoiner2 IdentifierPropertyJoinerInstance = new IdentifierPropertyJoiner2();
        }

        [Serializable]
        internal sealed partial class IdentifierListFunction : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<FSharpList<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
        {
            /// <summary>
            /// Parameterless and field-free like the other callbacks. The optional identifier, the
            /// identifier list and the keyword Identifier reach it only through the Invoke
            /// arguments defined by its base closure type, not through constructor state.
            /// </summary>
            [DebuggerNonUserCode]
            internal IdentifierListFunction()
            {
            }
        }
    }
}
