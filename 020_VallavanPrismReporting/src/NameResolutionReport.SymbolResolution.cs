/*
 * Builds the result sequences and the async run for a name-resolution report out of F# function
 * objects and sequence state machines. Several selector and closure classes ignore their node
 * path, name and position arguments and pass an already folded result straight through.
 * ExpressionSymbolResolver and DeclarationResolver instead evaluate an identifier against the
 * workspace symbol index. They keep the declaration only if the accept predicate allows it and
 * wrap it with the object symbol in a NameResolutionResult. The async classes chain the run: await
 * suspendResumeFlow, set the progress total, write the header, process each qualified object
 * reference in turn, then run the trailer step.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        internal sealed partial class ObjectAccessClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Captures the resolver, context, id, name, object reference and the folded enum-value
            /// accumulator; Invoke below reads only the accumulator.
            /// </summary>
            [DebuggerNonUserCode]
            internal ObjectAccessClosure(NameResolutionReport.EnumValueObjectNameResolver a, NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>> bacc)
            {
                this.Factory = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.bacc = bacc;
            }
            /// <summary>
            /// Positions are ignored, and the result is whatever the fold already stored in bacc,
            /// so any position array, even an empty one, gives the same output.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
            {
                return this.bacc.Result;
            }
        }

        /// <summary>
        /// Stateless four-argument function; it captures nothing, so the single shared Instance can
        /// serve every caller.
        /// </summary>
        [Serializable]
        internal sealed class PropertyAccessSelector : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal PropertyAccessSelector()
            {
            }
            /// <summary>
            /// Returns pracc.Result unchanged; ctx, name and p have no effect on the output.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string name, Folded<Property, IEnumerable<NameResolutionResult>> pracc, ImmutableArray<Position> p)
            {
                return pracc.Result;
            }
            internal static readonly PropertyAccessSelector Instance = new PropertyAccessSelector();
        }

        /// <summary>
        /// Same pass-through as PropertyAccessSelector, with an extra ObjectReference argument that
        /// is also ignored.
        /// </summary>
        [Serializable]
        internal sealed class ObjectRefPropertyAccessSelector : OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal ObjectRefPropertyAccessSelector()
            {
            }
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string name, ObjectReference oref, Folded<Property, IEnumerable<NameResolutionResult>> pracc, ImmutableArray<Position> p)
            {
                return pracc.Result;
            }
            internal static readonly ObjectRefPropertyAccessSelector Instance = new ObjectRefPropertyAccessSelector();
        }

        /// <summary>
        /// Pass-through selector that also takes an integer id; only pracc contributes to the
        /// result.
        /// </summary>
        [Serializable]
        internal sealed class IdPropertyAccessSelector : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal IdPropertyAccessSelector()
            {
            }
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, int id, string name, Folded<Property, IEnumerable<NameResolutionResult>> pracc, ImmutableArray<Position> p)
            {
                return pracc.Result;
            }
            internal static readonly IdPropertyAccessSelector Instance = new IdPropertyAccessSelector();
        }

        /// <summary>
        /// Takes the first five arguments at once and returns a function still waiting for the
        /// positions, so the last argument can be supplied later; PropertyAccessClosure holds the
        /// deferred call.
        /// </summary>
        [Serializable]
        internal sealed class IntegerObjectResolver : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
        {
            [DebuggerNonUserCode]
            internal IntegerObjectResolver()
            {
            }
            [DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folded<Property, IEnumerable<NameResolutionResult>> pracc)
            {
                // Passes itself as owner and stores the arguments; nothing is read from pracc
                // until the returned function is invoked.
                return new NameResolutionReport.PropertyAccessClosure(this, ctx, id, name, oref, pracc);
            }
            internal static readonly IntegerObjectResolver Instance = new IntegerObjectResolver();
        }

        /// <summary>
        /// Partly applied form of IntegerObjectResolver: keeps the five earlier arguments so that
        /// the final position argument completes the call.
        /// </summary>
        [Serializable]
        internal sealed class PropertyAccessClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NameResolutionReport.IntegerObjectResolver Owner;
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference oref;
            public Folded<Property, IEnumerable<NameResolutionResult>> pracc;
            [DebuggerNonUserCode]
            internal PropertyAccessClosure(NameResolutionReport.IntegerObjectResolver a, NodePath ctx, int id, string name, ObjectReference oref, Folded<Property, IEnumerable<NameResolutionResult>> pracc)
            {
                this.Owner = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.pracc = pracc;
            }
            /// <summary>
            /// As in the other selectors, the position array is unused and the stored accumulator's
            /// Result is returned.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
            {
                return this.pracc.Result;
            }
        }

        /// <summary>
        /// Same shape and behaviour as PropertyAccessSelector: a shared stateless instance that
        /// returns pracc.Result.
        /// </summary>
        [Serializable]
        internal sealed class NamedPropertyAccessSelector : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal NamedPropertyAccessSelector()
            {
            }
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string name, Folded<Property, IEnumerable<NameResolutionResult>> pracc, ImmutableArray<Position> p)
            {
                return pracc.Result;
            }
            internal static readonly NamedPropertyAccessSelector Instance = new NamedPropertyAccessSelector();
        }

        /// <summary>
        /// Merges two folded results for one node, property results first and .NET assembly results
        /// after them.
        /// </summary>
        [Serializable]
        internal sealed class DotNetAssemblyPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<DotNetAssembly, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal DotNetAssemblyPropertyResolver()
            {
            }
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<DotNetAssembly, IEnumerable<NameResolutionResult>> dnaacc)
            {
                // Seq.append is lazy and keeps duplicates, so neither input is enumerated here;
                // two property results and one assembly result give three items, the two
                // properties first.
                return SeqModule.Append<NameResolutionResult>(pacc.Result, dnaacc.Result);
            }
            internal static readonly DotNetAssemblyPropertyResolver Instance = new DotNetAssemblyPropertyResolver();
        }

        /// <summary>
        /// Pass-through for accumulators folded over property and assembly pairs; only bacc.Result
        /// reaches the caller.
        /// </summary>
        [Serializable]
        internal sealed class BindingAssemblyAccessSelector : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Tuple<Property, DotNetAssembly>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal BindingAssemblyAccessSelector()
            {
            }
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string name, Folded<Tuple<Property, DotNetAssembly>, IEnumerable<NameResolutionResult>> bacc, ImmutableArray<Position> p)
            {
                return bacc.Result;
            }
            internal static readonly BindingAssemblyAccessSelector Instance = new BindingAssemblyAccessSelector();
        }

        /// <summary>
        /// Captures the symbol index, the accept predicate and the object symbol once, then
        /// resolves each identifier met in an expression against them.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionSymbolResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public WorkspaceSymbolIndex index;
            public FSharpFunc<DeclarationReference, bool> accept;
            public int objectSymbol;
            [DebuggerNonUserCode]
            internal ExpressionSymbolResolver(WorkspaceSymbolIndex index, FSharpFunc<DeclarationReference, bool> accept, int objectSymbol)
            {
                this.index = index;
                this.accept = accept;
                this.objectSymbol = objectSymbol;
            }
            /// <summary>
            /// Builds a new sequence at program counter 0 with no current item, so no identifier is
            /// evaluated until the sequence is enumerated.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(NodePath nodePath, Identifier id, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p)
            {
                return new NameResolutionReport.SymbolResolutionSequence(this.index, this.accept, this.objectSymbol, nodePath, id, eacc, 0, null);
            }
        }

        /// <summary>
        /// State machine over GeneratedSequenceBase producing at most one result for the
        /// identifier, followed by all items of eacc.Result. ProgramCounter is 0 at the start, 1
        /// after the yield, 2 after handing over to eacc.Result and 3 when finished.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SymbolResolutionSequence : GeneratedSequenceBase<NameResolutionResult>
        {
            public WorkspaceSymbolIndex index;
            public FSharpFunc<DeclarationReference, bool> accept;
            public int objectSymbol;
            public NodePath nodePath;
            public Identifier id;
            public Folded<Expression, IEnumerable<NameResolutionResult>> eacc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int ProgramCounter;
            /// <summary>
            /// Item exposed through LastGenerated; it is cleared to null when the sequence ends.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NameResolutionResult current;
            public SymbolResolutionSequence(WorkspaceSymbolIndex index, FSharpFunc<DeclarationReference, bool> accept, int objectSymbol, NodePath nodePath, Identifier id, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, int pc, NameResolutionResult current)
            {
                this.index = index;
                this.accept = accept;
                this.objectSymbol = objectSymbol;
                this.nodePath = nodePath;
                this.id = id;
                this.eacc = eacc;
                this.ProgramCounter = pc;
                this.current = current;
            }
            /// <summary>
            /// Return values follow the GeneratedSequenceBase protocol: 1 means current holds a new
            /// item, 2 means continue with the sequence placed in next, and 0 means done.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<NameResolutionResult> next)
            {
                switch (this.ProgramCounter)
                {
                    // Resumed after the yield: hand over to the accumulated results so they follow
                    // the resolved identifier.
                    case 1:
                        this.ProgramCounter = 2;
                        next = this.eacc.Result;
                        return 2;
                    // Back here after the accumulated results: mark the sequence finished and end.
                    case 2:
                        this.ProgramCounter = 3;
                        break;
                    // Already finished or closed: end again without evaluating anything.
                    case 3:
                        break;
                    default:
                        {
                            // First step: Extensions.Dims of the source expression is passed to
                            // EvaluateIdentifier as an extra list of expressions alongside the
                            // path and identifier.
                            FSharpList<Expression> b = Extensions.Dims(this.eacc.Source);
                            // Evaluation runs here, on the first MoveNext of each enumeration, so
                            // enumerating the sequence twice evaluates the identifier twice.
                            DeclarationReference a = SemanticAnalysis.EvaluateIdentifier(this.nodePath, this.id, b, this.index);
                            // A rejected declaration produces no item of its own; the sequence
                            // then consists only of eacc.Result.
                            if (this.accept.Invoke(a))
                            {
                                this.ProgramCounter = 1;
                                this.current = new NameResolutionResult(this.objectSymbol, this.id, a);
                                return 1;
                            }
                            this.ProgramCounter = 2;
                            next = this.eacc.Result;
                            return 2;
                        }
                }
                // Reached only from states 2 and 3; clearing current stops LastGenerated from
                // returning a stale item.
                this.current = null;
                return 0;
            }
            /// <summary>
            /// Jumps straight to the finished state, so any later GenerateNext returns 0.
            /// </summary>
            public override void Close()
            {
                this.ProgramCounter = 3;
            }
            /// <summary>
            /// Every state returns false, so the base never has cleanup to run through Close for
            /// this sequence.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.ProgramCounter)
                    {
                        case 0:
                        case 3:
                            return false;
                        case 1:
                            return false;
                        case 2:
                            break;
                    }
                    return false;
                }
            }
            [DebuggerNonUserCode]
            public override NameResolutionResult LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            /// <summary>
            /// Each new enumerator starts at state 0 with the same captured values, so results are
            /// recomputed per enumeration rather than cached.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<NameResolutionResult> GetFreshEnumerator()
            {
                return new NameResolutionReport.SymbolResolutionSequence(this.index, this.accept, this.objectSymbol, this.nodePath, this.id, this.eacc, 0, null);
            }
        }

        /// <summary>
        /// Like ExpressionSymbolResolver but without an expression accumulator: evaluates the
        /// identifier and returns a sequence of zero or one result.
        /// </summary>
        [Serializable]
        internal sealed class DeclarationResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, IEnumerable<NameResolutionResult>>
        {
            public WorkspaceSymbolIndex index;
            public FSharpFunc<DeclarationReference, bool> accept;
            public int objectSymbol;
            [DebuggerNonUserCode]
            internal DeclarationResolver(WorkspaceSymbolIndex index, FSharpFunc<DeclarationReference, bool> accept, int objectSymbol)
            {
                this.index = index;
                this.accept = accept;
                this.objectSymbol = objectSymbol;
            }
            public override IEnumerable<NameResolutionResult> Invoke(NodePath nodePath, Identifier id)
            {
                // Unlike the expression case, evaluation runs eagerly, once per Invoke, and the
                // declaration is reused by every enumeration of the returned sequence.
                DeclarationReference a = SemanticAnalysis.EvaluateIdentifier(nodePath, id, this.index);
                return new NameResolutionReport.DeclarationResultSequence(this.accept, this.objectSymbol, id, a, 0, null);
            }
        }

        /// <summary>
        /// Has three states: 0 at the start, 1 after yielding the result, 2 when finished. It
        /// yields one item when accept returns true for declRef and none otherwise.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DeclarationResultSequence : GeneratedSequenceBase<NameResolutionResult>
        {
            public FSharpFunc<DeclarationReference, bool> accept;
            public int objectSymbol;
            public Identifier id;
            public DeclarationReference declRef;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int ProgramCounter;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NameResolutionResult current;
            public DeclarationResultSequence(FSharpFunc<DeclarationReference, bool> accept, int objectSymbol, Identifier id, DeclarationReference declRef, int pc, NameResolutionResult current)
            {
                this.accept = accept;
                this.objectSymbol = objectSymbol;
                this.id = id;
                this.declRef = declRef;
                this.ProgramCounter = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<NameResolutionResult> next)
            {
                switch (this.ProgramCounter)
                {
                    case 1:
                        this.ProgramCounter = 2;
                        break;
                    case 2:
                        break;
                    default:
                        // accept is called anew on each enumeration, so a predicate with side
                        // effects runs once per pass.
                        if (this.accept.Invoke(this.declRef))
                        {
                            this.ProgramCounter = 1;
                            this.current = new NameResolutionResult(this.objectSymbol, this.id, this.declRef);
                            return 1;
                        }
                        // Rejected: go straight to the finished state and return 0 with current
                        // cleared.
                        this.ProgramCounter = 2;
                        break;
                }
                this.current = null;
                return 0;
            }
            /// <summary>
            /// Forces the finished state, so later GenerateNext calls return 0 without calling
            /// accept.
            /// </summary>
            public override void Close()
            {
                this.ProgramCounter = 2;
            }
            /// <summary>
            /// Every state returns false, so no cleanup is requested through Close.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.ProgramCounter)
                    {
                        case 0:
                        case 2:
                            return false;
                        case 1:
                            break;
                    }
                    return false;
                }
            }
            [DebuggerNonUserCode]
            public override NameResolutionResult LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            /// <summary>
            /// A fresh enumerator restarts at state 0 with the declaration already evaluated by
            /// DeclarationResolver.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<NameResolutionResult> GetFreshEnumerator()
            {
                return new NameResolutionReport.DeclarationResultSequence(this.accept, this.objectSymbol, this.id, this.declRef, 0, null);
            }
        }

        /// <summary>
        /// Report body run after suspendResumeFlow: it sets up progress, writes the header, loops
        /// over the references and then writes the trailer.
        /// </summary>
        [Serializable]
        internal sealed class ProgressReportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public NameResolutionReport.Options options;
            [DebuggerNonUserCode]
            internal ProgressReportWorkflow(NameResolutionReport.Options options)
            {
                this.options = options;
            }
            public override FSharpAsync<Unit> Invoke(Unit _arg1)
            {
                ObservableProgressInfo a;
                // Progress goes to options.progressSink through this object, which each
                // per-reference step shares.
                ObservableProgressInfo b = new ObservableProgressInfo();
                b.Progress = this.options.progressSink;
                a = b;
                // ObjectReferences is enumerated once here for the count and again by the loop
                // below.
                IEnumerable<QualifiedObjectReference> c = this.options.symbolIndex.ObjectReferences;
                // The count is cast to uint; 250 references, for example, set a total of 250.
                a.SetTotal((uint)SeqModule.Length<QualifiedObjectReference>(c));
                // The header is written when this function runs, before any reference is
                // processed.
                this.options.nameWriter.WriteHeader(this.options.reportHeader);
                // For runs QualifiedReferenceProcessor for each reference in order, awaiting each
                // step before starting the next.
                FSharpAsync<Unit> d = ExtraTopLevelOperators.DefaultAsyncBuilder.For<QualifiedObjectReference>(c, new NameResolutionReport.QualifiedReferenceProcessor(this.options, a));
                // Delay keeps the trailer step from being built until the loop has finished.
                FSharpAsync<Unit> e = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new NameResolutionReport.WriteTrailerStep(this.options));
                FSharpFunc<Unit, FSharpAsync<Unit>> k = new NameResolutionReport.ComputationContinuation(e);
                // Joins loop and trailer so the trailer starts only after every reference has
                // completed; an exception in the loop skips the trailer.
                return AsyncPrimitives.MakeAsync<Unit>(new NameResolutionReport.AsyncBindStep(d, k));
            }
        }

        /// <summary>
        /// Async step that first runs computation, the suspendResumeFlow taken from the options,
        /// and then continues with ProgressReportWorkflow.
        /// </summary>
        [Serializable]
        internal sealed class OptionsAsyncBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public NameResolutionReport.Options options;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerNonUserCode]
            internal OptionsAsyncBinder(NameResolutionReport.Options options, FSharpAsync<Unit> computation)
            {
                this.options = options;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, new NameResolutionReport.ProgressReportWorkflow(this.options));
            }
        }

        /// <summary>
        /// Entry point of the async run: reads suspendResumeFlow when invoked and binds it ahead of
        /// the report body.
        /// </summary>
        [Serializable]
        internal sealed class OptionsAsyncWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public NameResolutionReport.Options options;
            [DebuggerNonUserCode]
            internal OptionsAsyncWorkflow(NameResolutionReport.Options options)
            {
                this.options = options;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> a = this.options.suspendResumeFlow;
                return AsyncPrimitives.MakeAsync<Unit>(new NameResolutionReport.OptionsAsyncBinder(this.options, a));
            }
        }

        /// <summary>
        /// Loop body for one reference: awaits suspendResumeFlow again before each reference, then
        /// continues with BindStep carrying the options, the shared progress object and the
        /// reference.
        /// </summary>
        [Serializable]
        internal sealed class QualifiedReferenceProcessor : FSharpFunc<QualifiedObjectReference, FSharpAsync<Unit>>
        {
            public NameResolutionReport.Options options;
            public ObservableProgressInfo progress;
            [DebuggerNonUserCode]
            internal QualifiedReferenceProcessor(NameResolutionReport.Options options, ObservableProgressInfo progress)
            {
                this.options = options;
                this.progress = progress;
            }
            public override FSharpAsync<Unit> Invoke(QualifiedObjectReference qoref)
            {
                FSharpAsync<Unit> a = this.options.suspendResumeFlow;
                return AsyncPrimitives.MakeAsync<Unit>(new NameResolutionReport.BindStep(this.options, this.progress, qoref, a));
            }
        }

        /// <summary>
        /// Ignores the unit result of the first computation and returns the fixed second one, which
        /// makes the two run one after the other.
        /// </summary>
        [Serializable]
        internal sealed class ComputationContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;
            [DebuggerNonUserCode]
            internal ComputationContinuation(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Runs computation1 in the caller's activation, then passes its unit result to part2 to
        /// obtain and run the next computation.
        /// </summary>
        [Serializable]
        internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
            [DebuggerNonUserCode]
            internal AsyncBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
            }
        }
    }
}
