/*
 * Builds curried function objects that merge the name-resolution results of a page extension's
 * parts into one sequence. Each factory takes its first group of arguments in one Invoke call,
 * stores them in a new closure object and returns that closure, which waits for the remaining
 * arguments. The closure's Invoke then produces the final sequence. In the two closures that merge
 * parts, the property result comes first, followed by each layout, actions, views and
 * analysis-views result that is present as Some. Joining uses Seq.append, so no part's Result is
 * enumerated until the returned sequence is.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Property = Vallavan.Syntax.Property;
using PageExtensionLayout = Vallavan.Syntax.PageExtensionLayout;
using PageExtensionActions = Vallavan.Syntax.PageExtensionActions;
using PageExtensionViews = Vallavan.Syntax.PageExtensionViews;
using PageExtensionAnalysisViews = Vallavan.Syntax.PageExtensionAnalysisViews;
using VariableDeclarations = Vallavan.Syntax.VariableDeclarations;
using ProcedureDeclaration = Vallavan.Syntax.ProcedureDeclaration;
using EventDeclaration = Vallavan.Syntax.EventDeclaration;
using Position = Vallavan.Syntax.Position;
using ObjectReference = Vallavan.Syntax.ObjectReference;
using NodePath = Vallavan.Semantics.NodePath;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        internal sealed partial class ExtensionPageResultsFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>>, FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>>, FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>>>
        {
            /// <summary>
            /// One shared instance is enough because the factory holds no state of its own; every
            /// argument it receives goes into the closure it returns, so each call yields a fresh,
            /// independent closure.
            /// </summary>
            internal static readonly ExtensionPageResultsFactory PropertyAccessClosureFactoryInstance = new ExtensionPageResultsFactory();

            [System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>> pvaccOpt)
            {
                // Takes the first five arguments and defers the rest, so the returned closure
                // still needs the analysis-views option and the code-part result. Nothing is
                // computed here, so no Result is read until that closure runs.
                return new PropertyAccessResultsClosure(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
            }
        }

        /// <summary>
        /// Holds the five arguments captured by the factory and, once given the last two, joins the
        /// results of every present part into one sequence.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyAccessResultsClosure : OptimizedClosures.FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Back-reference to the factory that created this closure, hidden from debugger views;
            /// Invoke does not read it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public ExtensionPageResultsFactory propertyAccessFactory;
            public NodePath ctx;
            /// <summary>
            /// Folded property result. Unlike the layout, actions and views parts it is not
            /// optional, so Invoke reads its Result without a check.
            /// </summary>
            public Folded<Property, IEnumerable<NameResolutionResult>> pacc;
            /// <summary>
            /// An option field is null when the option is None, which is how FSharpOption
            /// represents None, so the null checks in Invoke act as the Some/None test.
            /// </summary>
            public FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>> pelaccOpt;
            public FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>> peaaccOpt;
            public FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>> pvaccOpt;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyAccessResultsClosure(ExtensionPageResultsFactory factory, NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>> pvaccOpt)
            {
                this.propertyAccessFactory = factory;
                this.ctx = ctx;
                this.pacc = pacc;
                this.pelaccOpt = pelaccOpt;
                this.peaaccOpt = peaaccOpt;
                this.pvaccOpt = pvaccOpt;
            }

            /// <summary>
            /// Example: property results [a], layout Some [b], views None, actions Some [c],
            /// analysis views None and code results [d] give a, b, c, d. The order is property,
            /// layout, views, actions, analysis views, code. Views come before actions here, unlike
            /// in PageExtensionAccessResultsClosure, so reordering either method changes the
            /// report's output order.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>> peavaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> cacc)
            {
                // The mandatory property result seeds the chain, and every later part is appended
                // after it.
                IEnumerable<NameResolutionResult> results = this.pacc.Result;
                if (this.pelaccOpt != null)
                {
                    // Seq.append builds a lazy sequence and only links the two inputs; the layout
                    // Result is enumerated when the final sequence is.
                    results = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.pelaccOpt.Value.Result);
                }
                if (this.pvaccOpt != null)
                {
                    results = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.pvaccOpt.Value.Result);
                }
                if (this.peaaccOpt != null)
                {
                    results = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.peaaccOpt.Value.Result);
                }
                // The analysis-views option is a parameter of this call, not a captured field,
                // because it arrives with the second group of arguments.
                if (peavaccOpt != null)
                {
                    results = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, peavaccOpt.Value.Result);
                }
                // The code-part result is not optional and is always appended last, so the
                // returned sequence ends with it even when every optional part is None.
                return Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, cacc.Result);
            }
        }

        /// <summary>
        /// Five-argument function that captures a context, an id, a name, an object reference and
        /// the folded result of the whole extension body, and returns a function of source
        /// positions.
        /// </summary>
        [System.Serializable]
        internal sealed class ObjectReferenceClosureFactory : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
        {
            /// <summary>
            /// Stateless shared instance; all per-call data lives in the closure that Invoke
            /// returns.
            /// </summary>
            internal static readonly ObjectReferenceClosureFactory ObjectReferenceClosureFactoryInstance = new ObjectReferenceClosureFactory();

            [System.Diagnostics.DebuggerNonUserCode]
            internal ObjectReferenceClosureFactory() { }

            [System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> pebacc)
            {
                // Stores all five arguments; the position array is supplied later to the returned
                // closure.
                return new ObjectReferenceResultsClosure(this, ctx, id, name, oref, pebacc);
            }
        }

        /// <summary>
        /// Function of a position array that yields the folded body result captured when it was
        /// created.
        /// </summary>
        [System.Serializable]
        internal sealed class ObjectReferenceResultsClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectReferenceClosureFactory objectReferenceFactory;
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference oref;
            /// <summary>
            /// Folded result of the body tuple of property, optional parts and code declarations;
            /// its Result is what Invoke returns.
            /// </summary>
            public Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> pebacc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ObjectReferenceResultsClosure(ObjectReferenceClosureFactory factory, NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> pebacc)
            {
                this.objectReferenceFactory = factory;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.pebacc = pebacc;
            }

            /// <summary>
            /// Returns the captured body result for any positions passed, including an empty array,
            /// because p does not affect the output.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
            {
                return this.pebacc.Result;
            }
        }

        /// <summary>
        /// Has the same first stage as ExtensionPageResultsFactory, but its closure needs only the
        /// analysis-views option and takes no code-part result.
        /// </summary>
        [System.Serializable]
        internal sealed class PageExtensionAccessClosureFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>>, FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>>, FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>>, IEnumerable<NameResolutionResult>>>
        {
            /// <summary>
            /// Stateless shared instance; the captured arguments belong to each returned closure.
            /// </summary>
            internal static readonly PageExtensionAccessClosureFactory PageExtensionAccessClosureFactoryInstance = new PageExtensionAccessClosureFactory();

            [System.Diagnostics.DebuggerNonUserCode]
            internal PageExtensionAccessClosureFactory() { }

            [System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>> pvaccOpt)
            {
                // Defers the analysis-views option to the returned closure; no results are
                // combined yet.
                return new PageExtensionAccessResultsClosure(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
            }
        }

        /// <summary>
        /// Joins the property, layout, actions, views and analysis-views results, in that order,
        /// for an extension with no trailing code part.
        /// </summary>
        [System.Serializable]
        internal sealed class PageExtensionAccessResultsClosure : FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>>, IEnumerable<NameResolutionResult>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public PageExtensionAccessClosureFactory pageExtensionAccessFactory;
            public NodePath ctx;
            public Folded<Property, IEnumerable<NameResolutionResult>> pacc;
            public FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>> pelaccOpt;
            public FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>> peaaccOpt;
            /// <summary>
            /// As in PropertyAccessResultsClosure, a null option field means None, and that part is
            /// skipped.
            /// </summary>
            public FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>> pvaccOpt;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PageExtensionAccessResultsClosure(PageExtensionAccessClosureFactory factory, NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<NameResolutionResult>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<NameResolutionResult>>> pvaccOpt)
            {
                this.pageExtensionAccessFactory = factory;
                this.ctx = ctx;
                this.pacc = pacc;
                this.pelaccOpt = pelaccOpt;
                this.peaaccOpt = peaaccOpt;
                this.pvaccOpt = pvaccOpt;
            }

            /// <summary>
            /// Example: property [a], layout None, actions Some [b], views Some [c] and analysis
            /// views Some [d] give a, b, c, d. When every option is None, the property Result is
            /// returned itself, not wrapped in a new sequence.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>> avsaccOpt)
            {
                IEnumerable<NameResolutionResult> results = this.pacc.Result;
                if (this.pelaccOpt != null)
                {
                    results = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.pelaccOpt.Value.Result);
                }
                if (this.peaaccOpt != null)
                {
                    results = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.peaaccOpt.Value.Result);
                }
                if (this.pvaccOpt != null)
                {
                    results = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.pvaccOpt.Value.Result);
                }
                // When analysis views are present, the combined sequence is returned at once;
                // otherwise the chain built so far is returned unchanged.
                if (avsaccOpt != null)
                {
                    return Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, avsaccOpt.Value.Result);
                }
                return results;
            }
        }

        /// <summary>
        /// Five-argument function that returns the result already folded from the property and
        /// optional page-extension parts; the context, name, reference and positions do not change
        /// the output.
        /// </summary>
        [System.Serializable]
        internal sealed class DataSetObjectResolver : OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Stateless shared instance, reused for every call.
            /// </summary>
            internal static readonly DataSetObjectResolver ObjectReferenceResultSelectorInstance = new DataSetObjectResolver();

            [System.Diagnostics.DebuggerNonUserCode]
            internal DataSetObjectResolver() { }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string name, ObjectReference @ref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, IEnumerable<NameResolutionResult>> cbacc, ImmutableArray<Position> p)
            {
                // The folded Result is passed through with nothing appended, so its order and
                // laziness are those of the fold that produced it.
                return cbacc.Result;
            }
        }
    }
}
