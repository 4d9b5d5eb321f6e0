/*
 * Builds the closures and one-element sequences that turn a declaration or reference node into the
 * DeclarationReference values a usages report collects, plus the async steps that drive the report
 * itself. Each factory captures its arguments in a closure, and applying that closure to a
 * position array returns a sequence that yields exactly one reference, computed on the first
 * MoveNext. A fresh enumerator restarts from state 0, so the lookup runs again on each pass.
 * Parameter and annotated-declaration usages resolve through
 * SemanticAnalysis.keyPropertyDeclarationReference with the workspace symbol index, property
 * accesses yield a key reference of the name, and field declarations yield a typed field
 * reference. The report path awaits the options' resume gate, writes the header, visits each
 * object reference while counting progress, then runs the finishing computation.
 */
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
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Tuple3 = System.Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition>;

namespace Vallavan.Prism.Reporting;

public static partial class DeclarationUsagesReport
{
    /// <summary>
    /// Collects the usages of a parameter as a sequence of declaration references.
    /// </summary>
    internal sealed class ParameterUsageCollector : OptimizedClosures.FSharpFunc<NodePath, ParameterEvaluation, Identifier, Folded<TypeDefinition, IEnumerable<DeclarationReference>>, ImmutableArray<Position>, IEnumerable<DeclarationReference>>
    {
        /// <summary>
        /// Index handed to every UsageSequence this collector creates; it is the only state the
        /// collector keeps.
        /// </summary>
        public WorkspaceSymbolIndex symbols;

        internal ParameterUsageCollector(WorkspaceSymbolIndex symbols)
        {
            this.symbols = symbols;
        }

        /// <summary>
        /// The result is built from ctx, id and the captured index alone; the evaluation, folded
        /// type definition and positions do not reach it. Nothing is looked up here, because the
        /// sequence defers the lookup until it is first enumerated.
        /// </summary>
        public override IEnumerable<DeclarationReference> Invoke(NodePath ctx, ParameterEvaluation pe, Identifier id, Folded<TypeDefinition, IEnumerable<DeclarationReference>> tydef, ImmutableArray<Position> p) =>
            new UsageSequence(symbols, ctx, id, 0, null);
    }

    /// <summary>
    /// A sequence yielding the declaration reference of one identifier.
    /// </summary>
    internal sealed class UsageSequence : GeneratedSequenceBase<DeclarationReference>
    {
        public WorkspaceSymbolIndex symbols;
        public NodePath ctx;
        public Identifier id;
        /// <summary>
        /// Enumeration state: 0 before the single element, 1 after it has been produced, 2 once the
        /// sequence has ended or been closed.
        /// </summary>
        public int State;
        /// <summary>
        /// Value reported by LastGenerated; it is null before the first step and after the end.
        /// </summary>
        public DeclarationReference current;

        public UsageSequence(WorkspaceSymbolIndex symbols, NodePath ctx, Identifier id, int state, DeclarationReference current)
        {
            this.symbols = symbols;
            this.ctx = ctx;
            this.id = id;
            State = state;
            this.current = current;
        }

        /// <summary>
        /// Follows the F# generated-sequence protocol: returning 1 publishes current through
        /// LastGenerated, and returning 0 ends the enumeration. next is never set because no inner
        /// sequence is spliced in. Example: the first call computes the reference and returns 1,
        /// the second sets State to 2 and returns 0, so the sequence has exactly one element.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<DeclarationReference> next)
        {
            if (State == 0)
            {
                State = 1;
                // The semantic lookup runs here, at the first MoveNext, and not when the sequence
                // is built. A sequence that is never enumerated therefore does no lookup, and each
                // fresh enumeration repeats it.
                current = SemanticAnalysis.keyPropertyDeclarationReference(ctx, id, symbols);
                return 1;
            }

            // Any state other than 0 lands here, so further calls after the end keep returning 0.
            State = 2;
            // Clearing current keeps LastGenerated from reporting the old reference once the
            // sequence is done.
            current = null;
            return 0;
        }

        public override void Close()
        {
            // Closing only marks the sequence finished; there is nothing to release.
            State = 2;
        }

        /// <summary>
        /// false reports that this sequence has no close step that disposal needs to check for.
        /// </summary>
        public override bool CheckClose => false;

        public override DeclarationReference LastGenerated => current;

        /// <summary>
        /// Each enumeration gets a new instance at state 0 with the same inputs. Enumerating twice
        /// therefore yields the same single element twice and performs the lookup twice, while this
        /// instance's own state is left alone.
        /// </summary>
        public override IEnumerator<DeclarationReference> GetFreshEnumerator() =>
            new UsageSequence(symbols, ctx, id, 0, null);
    }

    /// <summary>
    /// Creates the usage function of an annotated declaration.
    /// </summary>
    internal sealed class UsageClosureFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Annotation>, IEnumerable<DeclarationReference>>, Identifier, Folded<TypeDefinition, IEnumerable<DeclarationReference>>, VariableScope, FSharpFunc<ImmutableArray<Position>, IEnumerable<DeclarationReference>>>
    {
        public WorkspaceSymbolIndex symbols;

        internal UsageClosureFactory(WorkspaceSymbolIndex symbols)
        {
            this.symbols = symbols;
        }

        /// <summary>
        /// Captures all five arguments, together with this factory, in a UsageClosure; nothing is
        /// resolved until the returned function is applied to positions.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<DeclarationReference>> Invoke(NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<DeclarationReference>> annos, Identifier id, Folded<TypeDefinition, IEnumerable<DeclarationReference>> tydef, VariableScope globl) =>
            new UsageClosure(symbols, this, ctx, annos, id, tydef, globl);
    }

    /// <summary>
    /// The usage function of an annotated declaration.
    /// </summary>
    internal sealed class UsageClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<DeclarationReference>>
    {
        public WorkspaceSymbolIndex symbols;
        /// <summary>
        /// The closure reads the index through this factory when it is invoked. The factory passes
        /// in its own symbols as well, so both refer to the same index.
        /// </summary>
        public UsageClosureFactory Factory;
        public NodePath ctx;
        public Folded<FSharpList<Annotation>, IEnumerable<DeclarationReference>> annos;
        public Identifier id;
        public Folded<TypeDefinition, IEnumerable<DeclarationReference>> tydef;
        public VariableScope globl;

        internal UsageClosure(WorkspaceSymbolIndex symbols, UsageClosureFactory factory, NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<DeclarationReference>> annos, Identifier id, Folded<TypeDefinition, IEnumerable<DeclarationReference>> tydef, VariableScope globl)
        {
            this.symbols = symbols;
            Factory = factory;
            this.ctx = ctx;
            this.annos = annos;
            this.id = id;
            this.tydef = tydef;
            this.globl = globl;
        }

        /// <summary>
        /// The position array and the captured annotations, type definition and scope do not reach
        /// the result. The sequence resolves ctx and id against the factory's index on its first
        /// enumeration.
        /// </summary>
        public override IEnumerable<DeclarationReference> Invoke(ImmutableArray<Position> p) =>
            new UsageSequenceFromPosition(Factory.symbols, ctx, id, 0, null);
    }

    /// <summary>
    /// A sequence yielding the declaration reference of one identifier at a position.
    /// </summary>
    internal sealed class UsageSequenceFromPosition : GeneratedSequenceBase<DeclarationReference>
    {
        public WorkspaceSymbolIndex symbols;
        public NodePath ctx;
        public Identifier id;
        public int State;
        public DeclarationReference current;

        public UsageSequenceFromPosition(WorkspaceSymbolIndex symbols, NodePath ctx, Identifier id, int state, DeclarationReference current)
        {
            this.symbols = symbols;
            this.ctx = ctx;
            this.id = id;
            State = state;
            this.current = current;
        }

        /// <summary>
        /// Same one-element protocol as UsageSequence: state 0 computes and yields once, and any
        /// later call ends the sequence with 0.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<DeclarationReference> next)
        {
            if (State == 0)
            {
                State = 1;
                // The lookup is deferred to the first MoveNext, so it runs once per enumeration.
                current = SemanticAnalysis.keyPropertyDeclarationReference(ctx, id, symbols);
                return 1;
            }

            State = 2;
            current = null;
            return 0;
        }

        public override void Close()
        {
            State = 2;
        }

        public override bool CheckClose => false;

        public override DeclarationReference LastGenerated => current;

        /// <summary>
        /// A new instance at state 0 lets the sequence be enumerated again from the start.
        /// </summary>
        public override IEnumerator<DeclarationReference> GetFreshEnumerator() =>
            new UsageSequenceFromPosition(symbols, ctx, id, 0, null);
    }

    /// <summary>
    /// Creates the usage function of a property access.
    /// </summary>
    internal sealed class PropertyAccessFactory : OptimizedClosures.FSharpFunc<NodePath, bool, Identifier, Folded<FSharpList<Identifier>, IEnumerable<DeclarationReference>>, Folded<Property, IEnumerable<DeclarationReference>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<DeclarationReference>>>
    {
        internal PropertyAccessFactory()
        {
        }

        /// <summary>
        /// Captures every argument in a PropertyAccessClosure; only the name n reaches the
        /// reference that is eventually yielded.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<DeclarationReference>> Invoke(NodePath ctx, bool e, Identifier n, Folded<FSharpList<Identifier>, IEnumerable<DeclarationReference>> fs, Folded<Property, IEnumerable<DeclarationReference>> pacc) =>
            new PropertyAccessClosure(this, ctx, e, n, fs, pacc);

        /// <summary>
        /// The factory holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly PropertyAccessFactory Instance = new PropertyAccessFactory();
    }

    /// <summary>
    /// The usage function of a property access, yielding the key declaration reference of its name.
    /// </summary>
    internal sealed class PropertyAccessClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<DeclarationReference>>
    {
        public PropertyAccessFactory Owner;
        public NodePath ctx;
        /// <summary>
        /// Holds the bool argument e as passed.
        /// </summary>
        public bool Qualified;
        public Identifier Name;
        public Folded<FSharpList<Identifier>, IEnumerable<DeclarationReference>> FieldNames;
        public Folded<Property, IEnumerable<DeclarationReference>> pacc;

        internal PropertyAccessClosure(PropertyAccessFactory owner, NodePath ctx, bool qualified, Identifier name, Folded<FSharpList<Identifier>, IEnumerable<DeclarationReference>> fieldNames, Folded<Property, IEnumerable<DeclarationReference>> pacc)
        {
            Owner = owner;
            this.ctx = ctx;
            Qualified = qualified;
            Name = name;
            FieldNames = fieldNames;
            this.pacc = pacc;
        }

        /// <summary>
        /// The reference is built from Name alone, with no symbol-index lookup, so the context, the
        /// folded field names and the folded property are not consulted.
        /// </summary>
        public override IEnumerable<DeclarationReference> Invoke(ImmutableArray<Position> p) =>
            new KeyDeclarationSequence(Name, 0, null);
    }

    /// <summary>
    /// A sequence yielding the key declaration reference of one name.
    /// </summary>
    internal sealed class KeyDeclarationSequence : GeneratedSequenceBase<DeclarationReference>
    {
        public Identifier Name;
        public int State;
        public DeclarationReference current;

        public KeyDeclarationSequence(Identifier name, int state, DeclarationReference current)
        {
            Name = name;
            State = state;
            this.current = current;
        }

        /// <summary>
        /// One-element protocol: state 0 yields the key reference once, and any later call returns
        /// 0.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<DeclarationReference> next)
        {
            if (State == 0)
            {
                State = 1;
                // Built directly from the name, so a key reference is produced without any
                // semantic lookup.
                current = DeclarationReference.NewKeyDeclarationReference(Name);
                return 1;
            }

            State = 2;
            current = null;
            return 0;
        }

        public override void Close()
        {
            State = 2;
        }

        public override bool CheckClose => false;

        public override DeclarationReference LastGenerated => current;

        /// <summary>
        /// Restarts at state 0 with the same name, so each enumeration yields one fresh key
        /// reference.
        /// </summary>
        public override IEnumerator<DeclarationReference> GetFreshEnumerator() =>
            new KeyDeclarationSequence(Name, 0, null);
    }

    /// <summary>
    /// Creates the usage sequence of a field declaration.
    /// </summary>
    internal sealed class FieldDeclarationFactory : OptimizedClosures.FSharpFunc<NodePath, Tuple3, Folded<TypeDefinition, IEnumerable<DeclarationReference>>, Folded<Property, IEnumerable<DeclarationReference>>, ImmutableArray<Position>, IEnumerable<DeclarationReference>>
    {
        internal FieldDeclarationFactory()
        {
        }

        /// <summary>
        /// Passes the whole tuple on; the sequence reads the identifier and the type definition
        /// from it.
        /// </summary>
        public override IEnumerable<DeclarationReference> Invoke(NodePath ctx, Tuple3 fh, Folded<TypeDefinition, IEnumerable<DeclarationReference>> tdacc, Folded<Property, IEnumerable<DeclarationReference>> pacc, ImmutableArray<Position> p) =>
            new FieldDeclarationSequence(fh, 0, null);

        /// <summary>
        /// The factory holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly FieldDeclarationFactory Instance = new FieldDeclarationFactory();
    }

    /// <summary>
    /// A sequence yielding the field declaration reference of one field.
    /// </summary>
    internal sealed class FieldDeclarationSequence : GeneratedSequenceBase<DeclarationReference>
    {
        /// <summary>
        /// Tuple of an int, the field's identifier and a type definition; the sequence reads only
        /// Item2 and Item3.
        /// </summary>
        public Tuple3 FieldInfo;
        public int State;
        public DeclarationReference current;

        public FieldDeclarationSequence(Tuple3 fieldInfo, int state, DeclarationReference current)
        {
            FieldInfo = fieldInfo;
            State = state;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<DeclarationReference> next)
        {
            if (State == 0)
            {
                TypeDefinition typeDefinition = FieldInfo.Item3;
                Identifier name = FieldInfo.Item2;
                State = 1;
                // Item2 supplies the name and Item3 the type definition of the typed identifier
                // inside the field reference.
                current = DeclarationReference.NewFieldDeclarationReference(new TypedIdentifier(name, typeDefinition));
                return 1;
            }

            State = 2;
            current = null;
            return 0;
        }

        public override void Close()
        {
            State = 2;
        }

        public override bool CheckClose => false;

        public override DeclarationReference LastGenerated => current;

        /// <summary>
        /// Restarts at state 0 with the same tuple, so each enumeration yields the reference again.
        /// </summary>
        public override IEnumerator<DeclarationReference> GetFreshEnumerator() =>
            new FieldDeclarationSequence(FieldInfo, 0, null);
    }

    /// <summary>
    /// Runs this report: sets up the progress, writes the header and observes every object reference.
    /// </summary>
    internal sealed class ReportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Options options;

        internal ReportWorkflow(Options options)
        {
            this.options = options;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // Progress updates are forwarded to the sink taken from the options.
            ObservableProgressInfo progress = new() { Progress = options.ProgressSink };
            IEnumerable<QualifiedObjectReference> objrefs = options.SymbolIndex.ObjectReferences;
            // SeqModule.Length enumerates objrefs once just to count it, and the loop below
            // enumerates it a second time. The sequence must give the same items on both passes
            // for the total to match the steps reported. Length returns an int, which is cast to
            // uint here.
            progress.SetTotal((uint)SeqModule.Length(objrefs));
            // The header is written synchronously, before any async step has run, so it precedes
            // all output from the per-reference steps.
            options.WriterSink.WriteHeader(options.HeaderValue);

            // For runs the handler on each reference in sequence order, awaiting each step before
            // starting the next.
            FSharpAsync<Unit> loop = ExtraTopLevelOperators.DefaultAsyncBuilder.For(objrefs, new ObjectReferenceHandler(options, progress));
            // Delay means ReportOptionsHolder is invoked only when finish is started, after the
            // loop has completed.
            FSharpAsync<Unit> finish = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ReportOptionsHolder(options));
            // The continuation discards the loop's unit result and hands back finish.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ContinuationClosure(finish);

            // Binds loop and then continuation, so the order is: every reference, then finish.
            // Invoke itself only counts and writes the header; the loop starts when the returned
            // async is run.
            return AsyncPrimitives.MakeAsync<Unit>(new BindThenAsync(loop, continuation));
        }
    }

    /// <summary>
    /// Binds a computation to the report workflow.
    /// </summary>
    internal sealed class ReportBindClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Options options;
        /// <summary>
        /// The computation that must finish before the workflow starts; OptionsComputationClosure
        /// passes the resume gate here.
        /// </summary>
        public FSharpAsync<Unit> computation;

        internal ReportBindClosure(Options options, FSharpAsync<Unit> computation)
        {
            this.options = options;
            this.computation = computation;
        }

        /// <summary>
        /// Binds the computation first and calls ReportWorkflow with its unit result only after it
        /// completes. Counting and header writing therefore wait on the gate.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ReportWorkflow(options));
    }

    /// <summary>
    /// Awaits the resume gate of the options, then runs the report workflow.
    /// </summary>
    internal sealed class OptionsComputationClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Options options;

        internal OptionsComputationClosure(Options options)
        {
            this.options = options;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The gate is read from the options each time this closure is invoked, not when the
            // closure is constructed.
            FSharpAsync<Unit> gate = options.ResumeGate;

            // Wrapping in MakeAsync means the gate is started only when the returned async runs.
            return AsyncPrimitives.MakeAsync<Unit>(new ReportBindClosure(options, gate));
        }
    }

    /// <summary>
    /// Observes one object reference.
    /// </summary>
    internal sealed class ObjectReferenceHandler : FSharpFunc<QualifiedObjectReference, FSharpAsync<Unit>>
    {
        public Options options;
        /// <summary>
        /// One progress object is shared by the handler for every reference, so all steps report
        /// into the same total.
        /// </summary>
        public ObservableProgressInfo progress;

        internal ObjectReferenceHandler(Options options, ObservableProgressInfo progress)
        {
            this.options = options;
            this.progress = progress;
        }

        public override FSharpAsync<Unit> Invoke(QualifiedObjectReference qoref)
        {
            // The gate is read again for each object reference and passed to BeginObjectReport,
            // along with the options, the progress and the reference.
            FSharpAsync<Unit> gate = options.ResumeGate;

            return AsyncPrimitives.MakeAsync<Unit>(new BeginObjectReport(options, progress, qoref, gate));
        }
    }

    /// <summary>
    /// Continues with a given computation.
    /// </summary>
    internal sealed class ContinuationClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ContinuationClosure(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Returns the same computation object on every call, whatever the argument.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) =>
            computation2;
    }
}
