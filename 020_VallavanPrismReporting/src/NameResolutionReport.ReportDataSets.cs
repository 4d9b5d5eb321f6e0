/*
 * Gathers name-resolution results for data-set and rendering sections by joining the results of
 * child folds into one sequence. DataSetRenderingResolver and ChangesResultCombinerFactory are
 * curried closures. Their first five arguments (a node path plus per-section fold results) are
 * captured in a combiner object, which later takes the labels and code-section fold results and
 * appends everything in a fixed order. DataSetChangesObjectResolver passes the folded body result
 * through and drops the id, name and positions. Every resolver type here has no fields and is
 * reached through a shared Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    /// <summary>
    /// This closure takes five arguments and returns a further two-argument function, which is a
    /// ResultCombiner. Because it derives from OptimizedClosures, a folder can pass all five
    /// arguments in one Invoke call instead of applying them one at a time.
    /// </summary>
    [Serializable]
    internal sealed class DataSetRenderingResolver : OptimizedClosures.FSharpFunc<NodePath,
        Folded<Property, IEnumerable<NameResolutionResult>>,
        FSharpOption<Folded<DataSet, IEnumerable<NameResolutionResult>>>,
        FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>,
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>>,
        FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>>,
        FSharpFunc<FSharpOption<Folded<Labels, IEnumerable<NameResolutionResult>>>,
            FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration,
                ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>>>
    {
        /// <summary>
        /// One object can serve every call because the type holds no state.
        /// </summary>
        internal static readonly DataSetRenderingResolver Instance = new DataSetRenderingResolver();

        internal DataSetRenderingResolver()
        {
        }

        /// <summary>
        /// Nothing is combined at this stage. The arguments are only captured, and the work waits
        /// until the returned combiner gets the labels and code-section accumulators.
        /// </summary>
        public override FSharpFunc<FSharpOption<Folded<Labels, IEnumerable<NameResolutionResult>>>,
            FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration,
                ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>> Invoke(
            NodePath ctx,
            Folded<Property, IEnumerable<NameResolutionResult>> pacc,
            FSharpOption<Folded<DataSet, IEnumerable<NameResolutionResult>>> dsacc,
            FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>,
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> rpacc,
            FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>> reacc) =>
            new ResultCombiner(this, ctx, pacc, dsacc, rpacc, reacc);
    }

    /// <summary>
    /// This is the second stage of the curried resolver. It holds the first-stage arguments in
    /// public fields and appends their results once the last two arguments arrive.
    /// </summary>
    [Serializable]
    internal sealed class ResultCombiner : OptimizedClosures.FSharpFunc<
        FSharpOption<Folded<Labels, IEnumerable<NameResolutionResult>>>,
        Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            IEnumerable<NameResolutionResult>>,
        IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Back-reference to the resolver that built this combiner. Invoke never reads it.
        /// </summary>
        public DataSetRenderingResolver Factory;
        /// <summary>
        /// The node path is kept, but Invoke does not use it.
        /// </summary>
        public NodePath ctx;
        /// <summary>
        /// This is the only accumulator in the first stage that is not optional, so it always seeds
        /// the output sequence.
        /// </summary>
        public Folded<Property, IEnumerable<NameResolutionResult>> pacc;
        /// <summary>
        /// In compiled F#, a None option is null, and Invoke skips this accumulator in that case.
        /// </summary>
        public FSharpOption<Folded<DataSet, IEnumerable<NameResolutionResult>>> dsacc;
        /// <summary>
        /// This optional accumulator is built from a property, optional layout and actions, a code
        /// section, an identifier and positions. When present, it is appended after the data set.
        /// </summary>
        public FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>,
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> rpacc;
        /// <summary>
        /// Optional rendering accumulator, appended after the page-shaped accumulator when present.
        /// </summary>
        public FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>> reacc;

        /// <summary>
        /// The arguments are copied as given, without validation or copying of the sequences.
        /// </summary>
        internal ResultCombiner(
            DataSetRenderingResolver factory,
            NodePath ctx,
            Folded<Property, IEnumerable<NameResolutionResult>> pacc,
            FSharpOption<Folded<DataSet, IEnumerable<NameResolutionResult>>> dsacc,
            FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>,
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> rpacc,
            FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>> reacc)
        {
            Factory = factory;
            this.ctx = ctx;
            this.pacc = pacc;
            this.dsacc = dsacc;
            this.rpacc = rpacc;
            this.reacc = reacc;
        }

        /// <summary>
        /// Output order is properties, data set, page-shaped accumulator, rendering, labels, then
        /// code section, and any None is skipped. For example, with dsacc and lsacc None, the
        /// result is pacc, rpacc, reacc, cacc. SeqModule.Append is lazy, so nothing is enumerated
        /// until the caller iterates, and each enumeration walks the source sequences again.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(
            FSharpOption<Folded<Labels, IEnumerable<NameResolutionResult>>> lsacc,
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration,
                ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> cacc)
        {
            // The properties sequence is taken as is and placed first.
            IEnumerable<NameResolutionResult> results = pacc.Result;
            // A null option means None, which contributes nothing.
            if (dsacc != null)
                results = SeqModule.Append(results, dsacc.Value.Result);
            if (rpacc != null)
                results = SeqModule.Append(results, rpacc.Value.Result);
            if (reacc != null)
                results = SeqModule.Append(results, reacc.Value.Result);
            // lsacc arrives with the second-stage call rather than the constructor. It is still
            // optional and goes before the code section.
            if (lsacc != null)
                results = SeqModule.Append(results, lsacc.Value.Result);
            // cacc is not optional, so it is always appended and always ends the sequence.
            return SeqModule.Append(results, cacc.Result);
        }
    }

    /// <summary>
    /// Five-argument closure for a data-set changes object. Its result is the already folded body
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class DataSetChangesObjectResolver : OptimizedClosures.FSharpFunc<NodePath, int, string,
        Folded<Tuple<Property, FSharpOption<DataSet>,
            FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>,
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                Identifier, ImmutableArray<Position>>>,
            FSharpOption<Rendering>, FSharpOption<Labels>,
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
            IEnumerable<NameResolutionResult>>,
        ImmutableArray<Position>,
        IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Shared instance, since the type holds no state.
        /// </summary>
        internal static readonly DataSetChangesObjectResolver Instance = new DataSetChangesObjectResolver();

        internal DataSetChangesObjectResolver()
        {
        }

        /// <summary>
        /// The ctx, id, name and p arguments are ignored. The returned sequence is the same object
        /// as rbacc.Result and is not wrapped or re-ordered.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(
            NodePath ctx,
            int id,
            string name,
            Folded<Tuple<Property, FSharpOption<DataSet>,
                FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>,
                    Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                    Identifier, ImmutableArray<Position>>>,
                FSharpOption<Rendering>, FSharpOption<Labels>,
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
                IEnumerable<NameResolutionResult>> rbacc,
            ImmutableArray<Position> p) => rbacc.Result;
    }

    /// <summary>
    /// Counterpart of DataSetRenderingResolver for the changes form. It takes a DataSetChanges
    /// accumulator and a page-shaped accumulator built on PageExtensionLayout and
    /// PageExtensionActions, and it produces a ChangesResultCombiner.
    /// </summary>
    [Serializable]
    internal sealed class ChangesResultCombinerFactory : OptimizedClosures.FSharpFunc<NodePath,
        Folded<Property, IEnumerable<NameResolutionResult>>,
        FSharpOption<Folded<DataSetChanges, IEnumerable<NameResolutionResult>>>,
        FSharpOption<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>>,
        FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>>,
        FSharpFunc<FSharpOption<Folded<Labels, IEnumerable<NameResolutionResult>>>,
            FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration,
                ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>>>
    {
        /// <summary>
        /// Shared instance, since the type holds no state.
        /// </summary>
        internal static readonly ChangesResultCombinerFactory Instance = new ChangesResultCombinerFactory();

        internal ChangesResultCombinerFactory()
        {
        }

        /// <summary>
        /// As in DataSetRenderingResolver, this stage only captures its arguments. All combining is
        /// left to the returned ChangesResultCombiner.
        /// </summary>
        public override FSharpFunc<FSharpOption<Folded<Labels, IEnumerable<NameResolutionResult>>>,
            FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration,
                ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>> Invoke(
            NodePath ctx,
            Folded<Property, IEnumerable<NameResolutionResult>> pacc,
            FSharpOption<Folded<DataSetChanges, IEnumerable<NameResolutionResult>>> dscacc,
            FSharpOption<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> rpeacc,
            FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>> reacc) =>
            new ChangesResultCombiner(this, ctx, pacc, dscacc, rpeacc, reacc);
    }

    [Serializable]
    internal sealed partial class ChangesResultCombiner : OptimizedClosures.FSharpFunc<
        FSharpOption<Folded<Labels, IEnumerable<NameResolutionResult>>>,
        Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            IEnumerable<NameResolutionResult>>,
        IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// These fields mirror ResultCombiner, with dscacc and rpeacc in place of dsacc and rpacc.
        /// Factory points back to the creating instance.
        /// </summary>
        public ChangesResultCombinerFactory Factory;
        public NodePath ctx;
        public Folded<Property, IEnumerable<NameResolutionResult>> pacc;
        /// <summary>
        /// Optional accumulator, where null is None.
        /// </summary>
        public FSharpOption<Folded<DataSetChanges, IEnumerable<NameResolutionResult>>> dscacc;
        /// <summary>
        /// Optional page-extension accumulator, where null is None.
        /// </summary>
        public FSharpOption<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> rpeacc;
        /// <summary>
        /// Optional rendering accumulator, where null is None.
        /// </summary>
        public FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>> reacc;

        /// <summary>
        /// The arguments are stored exactly as passed, with no checks.
        /// </summary>
        internal ChangesResultCombiner(
            ChangesResultCombinerFactory factory,
            NodePath ctx,
            Folded<Property, IEnumerable<NameResolutionResult>> pacc,
            FSharpOption<Folded<DataSetChanges, IEnumerable<NameResolutionResult>>> dscacc,
            FSharpOption<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> rpeacc,
            FSharpOption<Folded<Rendering, IEnumerable<NameResolutionResult>>> reacc)
        {
            Factory = factory;
            this.ctx = ctx;
            this.pacc = pacc;
            this.dscacc = dscacc;
            this.rpeacc = rpeacc;
            this.reacc = reacc;
        }
    }
}
