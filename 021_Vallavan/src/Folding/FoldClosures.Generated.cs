/*
 * Builds the closures a position folder uses to turn one folded property into a sequence of
 * positional nodes, each ending in PositionFolder.SpanningNodes with the node path ctx and a
 * sequence of positions. Most variants start that call from an empty node sequence and pass the
 * property's own positions p unchanged. The procedure variant takes its arguments in two groups:
 * the first five are stored in an object that waits for the last three. It then builds a lazy
 * position sequence from p, the annotations, the identifier and the body's nodes, and starts from
 * the cny list of the body's first node. Closures that store nothing are shared through a static
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Helpers;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using Folder = Vallavan.Folder;
using Semantics = Vallavan.Semantics;
using Syntax = Vallavan.Syntax;

namespace Folding
{
    internal static partial class FoldClosures
    {
        internal sealed partial class ExpressionPositionClosure : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>, Syntax.Position, FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>>
        {
            /// <summary>
            /// Takes the first five curried arguments and returns a one-argument function over the
            /// property positions, so a caller can supply the positions later.
            /// </summary>
            [DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier k, Folder.Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, Syntax.Position epos)
            {
                return new ExpressionPositionsInvoker(this, ctx, node, k, eacc, epos);
            }

            /// <summary>
            /// One shared instance is enough because this closure keeps no fields of its own; each
            /// call's arguments live in the invoker it returns.
            /// </summary>
            internal static readonly ExpressionPositionClosure Instance = new ExpressionPositionClosure();
        }

        /// <summary>
        /// Holds the five arguments given to ExpressionPositionClosure.Invoke until the positions
        /// arrive.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionPositionsInvoker : FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            /// <summary>
            /// The closure that created this invoker.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ExpressionPositionClosure ParentBinder;
            /// <summary>
            /// The arguments of the first call, stored as given; Invoke reads them back into
            /// locals.
            /// </summary>
            public Semantics.NodePath ctx;
            public Syntax.Property node;
            public Syntax.Identifier k;
            public Folder.Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc;
            public Syntax.Position epos;
            /// <summary>
            /// Stores the parent closure and the five arguments with no checks, so a null argument
            /// is kept as is.
            /// </summary>
            [DebuggerNonUserCode]
            internal ExpressionPositionsInvoker(ExpressionPositionClosure a, Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier k, Folder.Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, Syntax.Position epos)
            {
                this.ParentBinder = a;
                this.ctx = ctx;
                this.node = node;
                this.k = k;
                this.eacc = eacc;
                this.epos = epos;
            }

            /// <summary>
            /// Starts PositionFolder.SpanningNodes from an empty node sequence, with ctx and the positions p.
            /// </summary>
            public override IEnumerable<Semantics.PositionalNode> Invoke(ImmutableArray<Syntax.Position> p)
            {
                // The node sequence SpanningNodes starts from.
                IEnumerable<Semantics.PositionalNode> a;
                ExpressionPositionClosure b = this.ParentBinder;
                Semantics.NodePath ctx = this.ctx;
                Syntax.Property c = this.node;
                Syntax.Identifier d = this.k;
                Folder.Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e = this.eacc;
                Syntax.Position f = this.epos;
                a = SeqModule.Empty<Semantics.PositionalNode>();
                // For positions [P1, P2] the result is whatever SpanningNodes(ctx, [P1, P2],
                // empty) returns.
                return PositionFolder.SpanningNodes(ctx, p, a);
            }
        }

        /// <summary>
        /// Folds a property whose value is a table-relation list. It starts PositionFolder.SpanningNodes from
        /// an empty node sequence with ctx and p. It holds no state, so one shared Instance serves
        /// every call, as in the sibling Func classes below.
        /// </summary>
        [Serializable]
        internal sealed class TableRelationsPositionsFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<FSharpList<Syntax.TableRelation>, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal TableRelationsPositionsFunc()
            {
            }

            /// <summary>
            /// Called with all five arguments at once; no partial application takes place here.
            /// </summary>
            public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier k, Folder.Folded<FSharpList<Syntax.TableRelation>, IEnumerable<Semantics.PositionalNode>> trsacc, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Semantics.PositionalNode> a = SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, p, a);
            }

            internal static readonly TableRelationsPositionsFunc Instance = new TableRelationsPositionsFunc();
        }

        /// <summary>
        /// Folds a property whose value is a view expression, calling SpanningNodes with ctx, p and
        /// an empty start; one shared Instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class ViewExpressionPositionsFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<Syntax.ViewExpression, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal ViewExpressionPositionsFunc()
            {
            }

            /// <summary>
            /// The view expression ve and the identifier s do not change the result.
            /// </summary>
            public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier s, Folder.Folded<Syntax.ViewExpression, IEnumerable<Semantics.PositionalNode>> ve, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Semantics.PositionalNode> a = SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, p, a);
            }

            internal static readonly ViewExpressionPositionsFunc Instance = new ViewExpressionPositionsFunc();
        }

        /// <summary>
        /// Folds a property whose value is a list of order-by expressions, calling SpanningNodes
        /// with ctx, p and an empty start.
        /// </summary>
        [Serializable]
        internal sealed class OrderByPositionsFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<FSharpList<Syntax.OrderByExpression>, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal OrderByPositionsFunc()
            {
            }

            public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier s, Folder.Folded<FSharpList<Syntax.OrderByExpression>, IEnumerable<Semantics.PositionalNode>> obes, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Semantics.PositionalNode> a = SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, p, a);
            }

            internal static readonly OrderByPositionsFunc Instance = new OrderByPositionsFunc();
        }

        /// <summary>
        /// Folds a property whose value is a list of conditions, calling SpanningNodes with ctx, p
        /// and an empty start.
        /// </summary>
        [Serializable]
        internal sealed class ConditionsPositionsFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<FSharpList<Syntax.Condition>, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal ConditionsPositionsFunc()
            {
            }

            public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier s, Folder.Folded<FSharpList<Syntax.Condition>, IEnumerable<Semantics.PositionalNode>> leacc, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Semantics.PositionalNode> a = SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, p, a);
            }

            internal static readonly ConditionsPositionsFunc Instance = new ConditionsPositionsFunc();
        }

        /// <summary>
        /// Folds a property whose value is a calc formula, calling SpanningNodes with ctx, p and an
        /// empty start.
        /// </summary>
        [Serializable]
        internal sealed class CalcFormulaPositionsFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<Syntax.CalcFormula, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal CalcFormulaPositionsFunc()
            {
            }

            public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier k, Folder.Folded<Syntax.CalcFormula, IEnumerable<Semantics.PositionalNode>> cfacc, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Semantics.PositionalNode> a = SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, p, a);
            }

            internal static readonly CalcFormulaPositionsFunc Instance = new CalcFormulaPositionsFunc();
        }

        /// <summary>
        /// Folds a property whose value is a list of identifiers, calling SpanningNodes with ctx, p
        /// and an empty start.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierListPositionsFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<FSharpList<Syntax.Identifier>, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal IdentifierListPositionsFunc()
            {
            }

            public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier s, Folder.Folded<FSharpList<Syntax.Identifier>, IEnumerable<Semantics.PositionalNode>> ids, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Semantics.PositionalNode> a = SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, p, a);
            }

            internal static readonly IdentifierListPositionsFunc Instance = new IdentifierListPositionsFunc();
        }

        /// <summary>
        /// Folds a property whose value is a single identifier, calling SpanningNodes with ctx, p
        /// and an empty start.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierPositionsFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Syntax.Identifier, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal IdentifierPositionsFunc()
            {
            }

            public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier s, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>> idacc, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Semantics.PositionalNode> a = SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, p, a);
            }

            internal static readonly IdentifierPositionsFunc Instance = new IdentifierPositionsFunc();
        }

        /// <summary>
        /// First stage of folding a procedure property: it takes ctx, the property, the folded
        /// annotations, the procedure name and the folded parameters. It returns a builder that
        /// needs the return type, the body and the positions.
        /// </summary>
        [Serializable]
        internal sealed class ProcedurePositionsBuilder : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Property, Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>>, Syntax.Identifier, Folder.Folded<Syntax.ParameterDeclaration, IEnumerable<Semantics.PositionalNode>>, FSharpFunc<Folder.Folded<FSharpOption<Syntax.ReturnType>, IEnumerable<Semantics.PositionalNode>>, FSharpFunc<Folder.Folded<Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>>>>
        {
            [DebuggerNonUserCode]
            internal ProcedurePositionsBuilder()
            {
            }

            /// <summary>
            /// Stores the five arguments in a new ProcedureBodyPositionsBuilder, so nothing is
            /// computed until the last three arguments arrive.
            /// </summary>
            [DebuggerNonUserCode]
            public override FSharpFunc<Folder.Folded<FSharpOption<Syntax.ReturnType>, IEnumerable<Semantics.PositionalNode>>, FSharpFunc<Folder.Folded<Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>>> Invoke(Semantics.NodePath ctx, Syntax.Property node, Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>> annos, Syntax.Identifier n, Folder.Folded<Syntax.ParameterDeclaration, IEnumerable<Semantics.PositionalNode>> paramacc)
            {
                return new ProcedureBodyPositionsBuilder(this, ctx, node, annos, n, paramacc);
            }

            /// <summary>
            /// Shared because this stage keeps no fields; every call's state goes into the builder
            /// it returns.
            /// </summary>
            internal static readonly ProcedurePositionsBuilder Instance = new ProcedurePositionsBuilder();
        }

        /// <summary>
        /// Second stage of a procedure fold; holds the first-stage arguments and finishes the fold
        /// when given the return type, the body and the positions.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureBodyPositionsBuilder : OptimizedClosures.FSharpFunc<Folder.Folded<FSharpOption<Syntax.ReturnType>, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
        {
            /// <summary>
            /// The first-stage builder that created this object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ProcedurePositionsBuilder ParentBuilder;
            public Semantics.NodePath ctx;
            public Syntax.Property node;
            public Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>> annos;
            public Syntax.Identifier n;
            public Folder.Folded<Syntax.ParameterDeclaration, IEnumerable<Semantics.PositionalNode>> paramacc;
            /// <summary>
            /// Stores the parent builder and the five arguments unchanged.
            /// </summary>
            [DebuggerNonUserCode]
            internal ProcedureBodyPositionsBuilder(ProcedurePositionsBuilder a, Semantics.NodePath ctx, Syntax.Property node, Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>> annos, Syntax.Identifier n, Folder.Folded<Syntax.ParameterDeclaration, IEnumerable<Semantics.PositionalNode>> paramacc)
            {
                this.ParentBuilder = a;
                this.ctx = ctx;
                this.node = node;
                this.annos = annos;
                this.n = n;
                this.paramacc = paramacc;
            }

            /// <summary>
            /// The annotations, the name and the body are read from retopt, pbacc and the stored
            /// fields, and only then are the spanning nodes computed over the combined positions.
            /// </summary>
            public override IEnumerable<Semantics.PositionalNode> Invoke(Folder.Folded<FSharpOption<Syntax.ReturnType>, IEnumerable<Semantics.PositionalNode>> retopt, Folder.Folded<Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> pbacc, ImmutableArray<Syntax.Position> p)
            {
                IEnumerable<Syntax.Position> positions;
                Syntax.Position position;
                FSharpList<Semantics.PositionalNode> a;
                ProcedurePositionsBuilder builder = this.ParentBuilder;
                Semantics.NodePath ctx = this.ctx;
                Syntax.Property node = this.node;
                Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>> annos = this.annos;
                Syntax.Identifier n = this.n;
                Folder.Folded<Syntax.ParameterDeclaration, IEnumerable<Semantics.PositionalNode>> paramacc = this.paramacc;
                Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>> folded = annos;
                Syntax.Identifier identifier = n;
                Folder.Folded<Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> pbacc2 = pbacc;
                ImmutableArray<Syntax.Position> p2 = p;
                // Zero as the state and null enumerators put the sequence in its not-yet-started
                // state, so the first MoveNext begins with p.
                int num = 0;
                position = default(Syntax.Position);
                // The sequence is lazy; no annotation or body position is read until SpanningNodes
                // enumerates it.
                positions = new AnnotatedPositionsSequence(folded, identifier, pbacc2, p2, null, null, null, num, position);
                // The nodes passed to SpanningNodes are the cny list of the first node in the
                // body's result; Seq.head throws ArgumentException when pbacc.Result is empty.
                a = SeqModule.Head<Semantics.PositionalNode>(pbacc.Result).cny;
                // SpanningNodes receives the combined positions and the body's cny list instead of
                // an empty start.
                return PositionFolder.SpanningNodes(ctx, positions, a);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class AnnotatedPositionsSequence : GeneratedSequenceBase<Syntax.Position>
        {
            /// <summary>
            /// Folded annotations; the positions of each annotation in Source are produced after p.
            /// </summary>
            public Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>> annos;
            /// <summary>
            /// Procedure name; its Position is produced after the annotation positions.
            /// </summary>
            public Syntax.Identifier n;
            /// <summary>
            /// Folded body; the positions of its result nodes are produced last.
            /// </summary>
            public Folder.Folded<Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> pbacc;
            /// <summary>
            /// Property positions, produced first.
            /// </summary>
            public ImmutableArray<Syntax.Position> p;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Syntax.Position> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Syntax.Annotation> enum0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Syntax.Position> enum1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Syntax.Position current;
            /// <summary>
            /// Takes every field, including the enumerators and the resume point, so a caller can
            /// create the sequence in any state; the callers in this class pass pc 0 with null
            /// enumerators.
            /// </summary>
            public AnnotatedPositionsSequence(Folder.Folded<FSharpList<Syntax.Annotation>, IEnumerable<Semantics.PositionalNode>> annos, Syntax.Identifier n, Folder.Folded<Tuple<FSharpOption<Syntax.VariableDeclarations>, Syntax.Statement, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> pbacc, ImmutableArray<Syntax.Position> p, IEnumerator<Syntax.Position> @enum, IEnumerator<Syntax.Annotation> enum0, IEnumerator<Syntax.Position> enum1, int pc, Syntax.Position current)
            {
                this.annos = annos;
                this.n = n;
                this.pbacc = pbacc;
                this.p = p;
                this.@enum = @enum;
                this.enum0 = enum0;
                this.enum1 = enum1;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// Advances one step and returns 1 when current holds a new position, 2 when next holds
            /// a sequence to continue with, and 0 at the end. For p = [P1, P2] and annotations A
            /// with positions [a1] and B with none, the calls yield P1, P2, a1 and the name's
            /// position, then hand on the body nodes' positions.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<Syntax.Position> next)
            {
                // The switch below only chooses where to resume; state carries that choice into
                // the code after it.
                int state = this.pc;
                switch (state)
                {
                    // After the name has been yielded, the body nodes' positions are handed on as
                    // a whole sequence, not one item at a time.
                    case 6:
                        this.pc = 7;
                        next = Semantics.PositionalNode.Positions(this.pbacc.Result);
                        return 2;
                    // Any call after the hand-off reports the end and clears current.
                    case 7:
                    case 8:
                        this.pc = 8;
                        this.current = default(Syntax.Position);
                        return 0;
                    // Mid-sequence states fall through to the resume code below without reopening
                    // anything.
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        break;
                    // First call: open the enumerator over p and act as if resuming in state 2.
                    default:
                        this.@enum = ((IEnumerable<Syntax.Position>)this.p).GetEnumerator();
                        this.pc = 1;
                        state = 2;
                        break;
                }

                // Yield the next position of p while one remains; pc 2 makes the next call resume
                // here.
                if (state == 2 && this.@enum.MoveNext())
                {
                    this.pc = 2;
                    this.current = this.@enum.Current;
                    return 1;
                }

                // Set when the next step is to move to another annotation.
                bool nextAnnotation = false;
                if (state == 1 || state == 2)
                {
                    // pc is set to 8 before the dispose, so if Dispose throws, Close does not try
                    // to dispose @enum again.
                    this.pc = 8;
                    IntrinsicFunctions.Dispose<IEnumerator<Syntax.Position>>(this.@enum);
                    this.@enum = null;
                    // With p exhausted, start on the annotations; a pc of 3 means only enum0 is
                    // open.
                    this.enum0 = ((IEnumerable<Syntax.Annotation>)this.annos.Source).GetEnumerator();
                    this.pc = 3;
                    nextAnnotation = true;
                }

                // Resuming at 5 continues the current annotation's positions; resuming at 4 closes
                // that annotation's enumerator first.
                bool nextPosition = state == 5;
                bool endPositions = state == 4;
                // Each pass either yields a position of the current annotation or opens the next
                // annotation; the loop ends only when enum0 runs out.
                while (nextAnnotation || nextPosition || endPositions)
                {
                    // MoveNext is tried only when an annotation's enumerator is open, which the
                    // flag guarantees.
                    if (nextPosition && this.enum1.MoveNext())
                    {
                        this.pc = 5;
                        this.current = this.enum1.Current;
                        return 1;
                    }
                    // The annotation's positions are used up, so its enumerator is disposed and pc
                    // goes back to 3 before the next annotation is tried.
                    if (nextPosition || endPositions)
                    {
                        this.pc = 3;
                        IntrinsicFunctions.Dispose<IEnumerator<Syntax.Position>>(this.enum1);
                        this.enum1 = null;
                    }
                    nextAnnotation = false;
                    nextPosition = false;
                    endPositions = false;
                    // An annotation with no positions makes the next pass dispose its enumerator
                    // at once and try the following one.
                    if (this.enum0.MoveNext())
                    {
                        Syntax.Annotation annotation = this.enum0.Current;
                        // pc 4 marks enum1 as open before anything is yielded, so Close can
                        // dispose it if MoveNext throws.
                        this.enum1 = ((IEnumerable<Syntax.Position>)annotation.Positions).GetEnumerator();
                        this.pc = 4;
                        nextPosition = true;
                    }
                }

                // No annotations are left, so the annotation enumerator is disposed with pc set to
                // 8 first, for the same reason as with @enum.
                this.pc = 8;
                IntrinsicFunctions.Dispose<IEnumerator<Syntax.Annotation>>(this.enum0);
                this.enum0 = null;
                // The name position is yielded now; resuming at 6 hands on the body positions.
                this.pc = 6;
                this.current = this.n.Position;
                return 1;
            }

            /// <summary>
            /// Disposes whatever enumerators the current state holds open and leaves pc at 8. When
            /// one dispose throws, it still goes on to the others and rethrows the last exception
            /// at the end.
            /// </summary>
            public override void Close()
            {
                Exception ex = null;
                // Repeats until every open enumerator has been dealt with; a throwing dispose in
                // state 4 or 5 leaves pc at 3, so the next pass still disposes enum0.
                while (this.pc != 8)
                {
                    try
                    {
                        switch (this.pc)
                        {
                            // The annotation's enumerator is disposed before the enumerator over
                            // the annotations it came from.
                            case 4:
                            case 5:
                                this.pc = 3;
                                IntrinsicFunctions.Dispose<IEnumerator<Syntax.Position>>(this.enum1);
                                this.pc = 8;
                                IntrinsicFunctions.Dispose<IEnumerator<Syntax.Annotation>>(this.enum0);
                                break;
                            // Only the annotation enumerator is open in this state.
                            case 3:
                                this.pc = 8;
                                IntrinsicFunctions.Dispose<IEnumerator<Syntax.Annotation>>(this.enum0);
                                break;
                            // Only the enumerator over p is open in these states.
                            case 2:
                            case 1:
                                this.pc = 8;
                                IntrinsicFunctions.Dispose<IEnumerator<Syntax.Position>>(this.@enum);
                                break;
                        }
                        // Reached only when no dispose threw; this ends the loop.
                        this.pc = 8;
                        Syntax.Position position = default(Syntax.Position);
                        this.current = position;
                    }
                    catch (Exception ex2)
                    {
                        // Keeps the exception and loops again; pc has already moved forward, so
                        // the same dispose is not retried.
                        ex = ex2;
                    }
                }
                // Rethrows only after every enumerator has had its dispose attempted.
                if (ex != null)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Tells the base class whether Close still has work: true exactly in the states that
            /// hold an open enumerator.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    // States 0, 6, 7 and 8 hold no open enumerator, so nothing needs closing.
                    switch (this.pc)
                    {
                        case 0:
                        case 8:
                            return false;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            return true;
                        case 6:
                        case 7:
                            return false;
                        default:
                            return false;
                    }
                }
            }

            /// <summary>
            /// The value set by the last call of GenerateNext that returned 1.
            /// </summary>
            [DebuggerNonUserCode]
            public override Syntax.Position LastGenerated => this.current;

            /// <summary>
            /// Each new enumeration starts over from the first position of p with the same captured
            /// inputs, so a running enumeration's state is never shared with another.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<Syntax.Position> GetFreshEnumerator() =>
                new AnnotatedPositionsSequence(this.annos, this.n, this.pbacc, this.p, null, null, null, 0, default(Syntax.Position));
        }
    }
}
