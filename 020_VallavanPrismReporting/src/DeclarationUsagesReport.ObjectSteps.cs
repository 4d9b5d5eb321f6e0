/*
 * Builds the per-object part of a declaration-usages report as a chain of F# async steps.
 * BeginObjectReport runs an earlier computation, and only then does ObjectReportStart set the
 * progress title, write the object start, look up the object's symbol and await its module item.
 * ObjectDeclarationUsages then walks the object's declaration references one after another. Each
 * reference first awaits options.ResumeGate; a resolvable one then writes a target-site start,
 * each usage link found for it, and a target-site stop. After the loop the object stop is written
 * and the progress counter is incremented once. Output goes, in that fixed order, through
 * options.WriterSink, which the steps share.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Mime;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using Serilog;

using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using FindUsageOptions = Vallavan.Semantics.FindUsages.FindUsageOptions;
using UnitAsync = Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>;

namespace Vallavan.Prism.Reporting
{
    public static partial class DeclarationUsagesReport
    {
        /// <summary>
        /// Async body that runs computation1 to completion and then passes its unit result to
        /// part2; Bind chains the second step onto the same activation context, so the two run in
        /// sequence.
        /// </summary>
        internal sealed class BindThenAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public UnitAsync computation1;
            public FSharpFunc<Unit, UnitAsync> part2;

            internal BindThenAsync(UnitAsync computation1, FSharpFunc<Unit, UnitAsync> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Continuation that runs after the earlier computation in BeginObjectReport; it carries
        /// the options, the progress tracker and the qualified object reference so the later steps
        /// can be built from them.
        /// </summary>
        internal sealed class ObjectReportStart : FSharpFunc<Unit, UnitAsync>
        {
            public Options options;
            public ObservableProgressInfo progress;
            public Workspace.QualifiedObjectReference qoref;

            internal ObjectReportStart(Options options, ObservableProgressInfo progress, Workspace.QualifiedObjectReference qoref)
            {
                this.options = options;
                this.progress = progress;
                this.qoref = qoref;
            }

            public override UnitAsync Invoke(Unit unit)
            {
                ObjectReference objectReference = qoref.Object;
                // The progress title is the object's type name and its reference text joined by a
                // single space, and it is set before any output for this object is written.
                progress.Title = string.Concat(
                    Typex_ObjectReference.GetTypeName(objectReference),
                    " ",
                    objectReference.Reference.ToString());

                // The object start is written before the symbol lookup, so the sink sees it first;
                // ObjectStopStep writes the matching stop after every declaration has been
                // handled.
                options.WriterSink.WriteTargetObjectStart(qoref);

                // The integer symbol id is looked up once per object and passed down to each
                // declaration's usage search.
                int objectSymbol = options.SymbolIndex.ExactlyOneObjectSymbol(qoref);
                // Only an async is built here; the module item is fetched when ResolveObjectThen
                // binds this computation.
                FSharpAsync<Workspace.ModuleItem<AlObject>> objectInfo = Typex_WorkspaceSymbolIndex.ObjectSymbolInfo(options.SymbolIndex, objectSymbol);

                return AsyncPrimitives.MakeAsync<Unit>(new ResolveObjectThen(options, progress, qoref, objectSymbol, objectInfo));
            }
        }

        /// <summary>
        /// Entry body for one object: it runs computation first and only then starts
        /// ObjectReportStart, so none of the object's writes can begin before that earlier work
        /// completes.
        /// </summary>
        internal sealed class BeginObjectReport : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Options options;
            public ObservableProgressInfo progress;
            public Workspace.QualifiedObjectReference qoref;
            public UnitAsync computation;

            internal BeginObjectReport(Options options, ObservableProgressInfo progress, Workspace.QualifiedObjectReference qoref, UnitAsync computation)
            {
                this.options = options;
                this.progress = progress;
                this.qoref = qoref;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ObjectReportStart(options, progress, qoref));
            }
        }

        /// <summary>
        /// Continuation that receives the resolved module item and turns the object's declarations
        /// into a sequential async loop followed by the object stop.
        /// </summary>
        internal sealed class ObjectDeclarationUsages : FSharpFunc<Workspace.ModuleItem<AlObject>, UnitAsync>
        {
            public Options options;
            public ObservableProgressInfo progress;
            public Workspace.QualifiedObjectReference qoref;
            public int objectSymbol;

            internal ObjectDeclarationUsages(Options options, ObservableProgressInfo progress, Workspace.QualifiedObjectReference qoref, int objectSymbol)
            {
                this.options = options;
                this.progress = progress;
                this.qoref = qoref;
                this.objectSymbol = objectSymbol;
            }

            public override UnitAsync Invoke(Workspace.ModuleItem<AlObject> noInfo)
            {
                AlObject no = noInfo.Item;

                // Declaration references are found within the object's module through the symbol
                // index; if there are none, the loop completes at once and only the stop step
                // runs.
                IEnumerable<DeclarationReference> declRefs = findObjectDeclarationReferences(qoref.Module, no, options.SymbolIndex);
                // For runs DeclarationReportStep for each reference in order, and each one
                // finishes before the next starts.
                UnitAsync declarationsLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For<DeclarationReference>(
                    declRefs,
                    new DeclarationReportStep(options, qoref, objectSymbol, no));

                // Delay is needed here: without it ObjectStopStep would run immediately and write
                // the object stop before any declaration output.
                UnitAsync objectStop = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ObjectStopStep(options, progress));

                // ConstantComputation ignores the loop's unit result and hands back objectStop, so
                // the stop runs strictly after the loop.
                return AsyncPrimitives.MakeAsync<Unit>(new BindThenUnitAsync(declarationsLoop, new ConstantComputation(objectStop)));
            }
        }

        /// <summary>
        /// Awaits the module-item computation for the object, then passes the item to
        /// ObjectDeclarationUsages.
        /// </summary>
        internal sealed class ResolveObjectThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Options options;
            public ObservableProgressInfo progress;
            public Workspace.QualifiedObjectReference qoref;
            public int objectSymbol;
            public FSharpAsync<Workspace.ModuleItem<AlObject>> computation;

            internal ResolveObjectThen(Options options, ObservableProgressInfo progress, Workspace.QualifiedObjectReference qoref, int objectSymbol, FSharpAsync<Workspace.ModuleItem<AlObject>> computation)
            {
                this.options = options;
                this.progress = progress;
                this.qoref = qoref;
                this.objectSymbol = objectSymbol;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Workspace.ModuleItem<AlObject>>(
                    ctxt,
                    computation,
                    new ObjectDeclarationUsages(options, progress, qoref, objectSymbol));
            }
        }

        /// <summary>
        /// Loop body for one declaration; it reads options.ResumeGate each time a declaration
        /// starts and makes it the first thing that declaration's async awaits.
        /// </summary>
        internal sealed class DeclarationReportStep : FSharpFunc<DeclarationReference, UnitAsync>
        {
            public Options options;
            public Workspace.QualifiedObjectReference qoref;
            public int objectSymbol;
            public AlObject ObjectDecl;

            internal DeclarationReportStep(Options options, Workspace.QualifiedObjectReference qoref, int objectSymbol, AlObject objectDecl)
            {
                this.options = options;
                this.qoref = qoref;
                this.objectSymbol = objectSymbol;
                this.ObjectDecl = objectDecl;
            }

            public override UnitAsync Invoke(DeclarationReference declRef)
            {
                // Because the gate is bound before any output for the declaration, a gate that has
                // not completed holds the report at this declaration.
                UnitAsync resumeGate = options.ResumeGate;
                return AsyncPrimitives.MakeAsync<Unit>(new DeclarationUsageStep(options, qoref, objectSymbol, ObjectDecl, declRef, resumeGate));
            }
        }

        /// <summary>
        /// Adapter that discards its unit argument and returns the stored computation, so an
        /// already built async can serve as the second half of a Bind.
        /// </summary>
        internal sealed class ConstantComputation : FSharpFunc<Unit, UnitAsync>
        {
            public UnitAsync computation2;

            internal ConstantComputation(UnitAsync computation2)
            {
                this.computation2 = computation2;
            }

            public override UnitAsync Invoke(Unit unit)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1 and then part2; here it sequences the declarations loop and the object
        /// stop.
        /// </summary>
        internal sealed class BindThenUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public UnitAsync computation1;
            public FSharpFunc<Unit, UnitAsync> part2;

            internal BindThenUnitAsync(UnitAsync computation1, FSharpFunc<Unit, UnitAsync> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Runs after the resume gate for one declaration and reports the declaration only when it
        /// can be resolved.
        /// </summary>
        internal sealed class ResolvableUsageReport : FSharpFunc<Unit, UnitAsync>
        {
            public Options options;
            public Workspace.QualifiedObjectReference qoref;
            public int objectSymbol;
            public AlObject ObjectDecl;
            public DeclarationReference declRef;

            internal ResolvableUsageReport(Options options, Workspace.QualifiedObjectReference qoref, int objectSymbol, AlObject objectDecl, DeclarationReference declRef)
            {
                this.options = options;
                this.qoref = qoref;
                this.objectSymbol = objectSymbol;
                this.ObjectDecl = objectDecl;
                this.declRef = declRef;
            }

            public override UnitAsync Invoke(Unit unit)
            {
                // Globalize combines the declaration with the qualified object reference; the
                // result names the target both in the sink and in the usage search.
                DeclarationReference globalRef = declRef.Globalize(qoref);

                // An unresolvable declaration produces no target-site start, usages or stop; Zero
                // completes the step, so the loop moves on to the next declaration.
                if (declRef.IsResolvable)
                {
                    options.WriterSink.WriteTargetSiteStart(globalRef);

                    // The search targets the single globalized declaration inside ObjectDecl and
                    // uses the object's symbol id, its module and the index; the first argument is
                    // left as ValueNone.
                    FindUsageOptions findUsageOptions = new FindUsageOptions(
                        FSharpValueOption<int>.ValueNone,
                        DeclarationTarget.NewSingle(globalRef),
                        ObjectDecl,
                        objectSymbol,
                        qoref.Module,
                        options.SymbolIndex);

                    // UsageLinkWriter writes the usage links one per iteration, in the order
                    // findUsages yields them.
                    IEnumerable<Link> usageLinks = FindUsages.findUsages(findUsageOptions);
                    UnitAsync usagesLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Link>(usageLinks, new UsageLinkWriter(options));

                    // Delayed for the same reason as the object stop: the target-site stop must be
                    // written after the last usage link, including when there are no links at all.
                    UnitAsync targetStop = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TargetSiteStopStep(options));

                    return AsyncPrimitives.MakeAsync<Unit>(new BindThenUsageAsync(usagesLoop, new ConstantUnitComputation(targetStop)));
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Awaits the resume gate computation, then runs ResolvableUsageReport for this
        /// declaration.
        /// </summary>
        internal sealed class DeclarationUsageStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Options options;
            public Workspace.QualifiedObjectReference qoref;
            public int objectSymbol;
            public AlObject ObjectDecl;
            public DeclarationReference declRef;
            public UnitAsync computation;

            internal DeclarationUsageStep(Options options, Workspace.QualifiedObjectReference qoref, int objectSymbol, AlObject objectDecl, DeclarationReference declRef, UnitAsync computation)
            {
                this.options = options;
                this.qoref = qoref;
                this.objectSymbol = objectSymbol;
                this.ObjectDecl = objectDecl;
                this.declRef = declRef;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    computation,
                    new ResolvableUsageReport(options, qoref, objectSymbol, ObjectDecl, declRef));
            }
        }

        /// <summary>
        /// Writes each usage link as a source site and completes immediately, so nothing is awaited
        /// between links.
        /// </summary>
        internal sealed class UsageLinkWriter : FSharpFunc<Link, UnitAsync>
        {
            public Options options;

            internal UsageLinkWriter(Options options)
            {
                this.options = options;
            }

            public override UnitAsync Invoke(Link usageLink)
            {
                options.WriterSink.WriteSourceSite(usageLink);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Same adapter as ConstantComputation; after the usages loop it returns the delayed
        /// target-site stop.
        /// </summary>
        internal sealed class ConstantUnitComputation : FSharpFunc<Unit, UnitAsync>
        {
            public UnitAsync computation2;

            internal ConstantUnitComputation(UnitAsync computation2)
            {
                this.computation2 = computation2;
            }

            public override UnitAsync Invoke(Unit unit)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Sequences the usages loop and the target-site stop for one resolvable declaration.
        /// </summary>
        internal sealed class BindThenUsageAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public UnitAsync computation1;
            public FSharpFunc<Unit, UnitAsync> part2;

            internal BindThenUsageAsync(UnitAsync computation1, FSharpFunc<Unit, UnitAsync> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Closes the target site opened by WriteTargetSiteStart; it is reached only on the
        /// resolvable branch, so starts and stops stay paired.
        /// </summary>
        internal sealed class TargetSiteStopStep : FSharpFunc<Unit, UnitAsync>
        {
            public Options options;

            internal TargetSiteStopStep(Options options)
            {
                this.options = options;
            }

            public override UnitAsync Invoke(Unit unit)
            {
                options.WriterSink.WriteTargetSiteStop();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Last step for an object: it writes the object stop and then counts the object as done in
        /// the progress tracker.
        /// </summary>
        internal sealed class ObjectStopStep : FSharpFunc<Unit, UnitAsync>
        {
            public Options options;
            public ObservableProgressInfo progress;

            internal ObjectStopStep(Options options, ObservableProgressInfo progress)
            {
                this.options = options;
                this.progress = progress;
            }

            public override UnitAsync Invoke(Unit unit)
            {
                options.WriterSink.WriteTargetObjectStop();
                // An empty delayed async is bound first so that Increment runs afterwards in
                // ProgressIncrementStep, after the stop has been written.
                UnitAsync empty = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyAsync.Instance);
                return AsyncPrimitives.MakeAsync<Unit>(new ProgressIncrementAsync(progress, empty));
            }
        }

        /// <summary>
        /// Body that does nothing and completes at once; the single shared Instance is used
        /// wherever an empty delayed async is needed.
        /// </summary>
        internal sealed class EmptyAsync : FSharpFunc<Unit, UnitAsync>
        {
            internal EmptyAsync()
            {
            }

            public override UnitAsync Invoke(Unit unit)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            internal static readonly EmptyAsync Instance = new EmptyAsync();
        }

        /// <summary>
        /// Advances the progress tracker by one, once per object, after that object's stop has been
        /// written.
        /// </summary>
        internal sealed class ProgressIncrementStep : FSharpFunc<Unit, UnitAsync>
        {
            public ObservableProgressInfo progress;

            internal ProgressIncrementStep(ObservableProgressInfo progress)
            {
                this.progress = progress;
            }

            public override UnitAsync Invoke(Unit unit)
            {
                progress.Increment();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs computation, then ProgressIncrementStep, so the increment waits for the wrapped
        /// async to finish.
        /// </summary>
        internal sealed class ProgressIncrementAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public ObservableProgressInfo progress;
            public UnitAsync computation;

            internal ProgressIncrementAsync(ObservableProgressInfo progress, UnitAsync computation)
            {
                this.progress = progress;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ProgressIncrementStep(progress));
            }
        }

        internal sealed partial class ReportOptionsHolder : FSharpFunc<Unit, UnitAsync>
        {
            public Options options;

            internal ReportOptionsHolder(Options options)
            {
                this.options = options;
            }
        }
    }
}
