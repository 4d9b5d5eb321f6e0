/*
 * Supplies the callbacks that a fold over report layout syntax uses to gather colored statements.
 * Each callback receives the current NodePath, and sometimes the folded results of child nodes,
 * and yields a sequence of ColoredStatement tuples. Selector classes pass one child's Result
 * through unchanged, append classes join two child Results in argument order, and constant classes
 * return a sequence captured at construction whatever their arguments. Classes without fields are
 * shared through static readonly instances, while the constant ones keep their sequence in a
 * public field. A ColoredStatement pairs a NodePath with an optional variable declaration, a
 * statement and its positions.
 */
namespace Vallavan.Services.WorkspaceQuery;

using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using ColoredStatement = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

public static partial class CodeColoring {
    /// <summary>
    /// Ignores the context and returns the layout node's folded Result, so a layout contributes
    /// exactly what its own fold produced.
    /// </summary>
    internal sealed class ReportLayoutResultSelector2 : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLayout, IEnumerable<ColoredStatement>>, IEnumerable<ColoredStatement>> {
        internal ReportLayoutResultSelector2() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Folded<ReportLayout, IEnumerable<ColoredStatement>> rlacc) {
            return rlacc.Result;
        }

        /// <summary>
        /// One shared instance is enough because the class has no fields, so callers can reuse it
        /// instead of allocating one per node.
        /// </summary>
        internal static readonly ReportLayoutResultSelector2 ReportLayoutResultSelectorInstance = new ReportLayoutResultSelector2();
    }

    /// <summary>
    /// The NodePath is ignored and the sequence given to the constructor is returned, so every call
    /// yields the same sequence object.
    /// </summary>
    internal sealed class InitialNodeSequence : FSharpFunc<NodePath, IEnumerable<ColoredStatement>> {
        /// <summary>
        /// Public and mutable: assigning a new sequence here changes what later Invoke calls
        /// return.
        /// </summary>
        public IEnumerable<ColoredStatement> initial;

        internal InitialNodeSequence(IEnumerable<ColoredStatement> initial) {
            this.initial = initial;
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx) {
            return initial;
        }
    }

    /// <summary>
    /// Combines two layout folds into one sequence; the context argument plays no part.
    /// </summary>
    internal sealed class AppendLayoutResults : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLayout, IEnumerable<ColoredStatement>>, Folded<ReportLayout, IEnumerable<ColoredStatement>>, IEnumerable<ColoredStatement>> {
        internal AppendLayoutResults() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Folded<ReportLayout, IEnumerable<ColoredStatement>> rl1acc, Folded<ReportLayout, IEnumerable<ColoredStatement>> rl2acc) {
            // SeqModule.Append is lazy, so rl1acc's statements come before rl2acc's and neither is
            // enumerated until the result is. For example, if the first yields [a] and the second
            // yields [b, c], enumeration gives a, b, c.
            return SeqModule.Append(rl1acc.Result, rl2acc.Result);
        }

        internal static readonly AppendLayoutResults AppendLayoutResultsInstance = new AppendLayoutResults();
    }

    /// <summary>
    /// Ignores both the context and the identifier and keeps only the property's folded Result.
    /// </summary>
    internal sealed class PropertyResultSelector4 : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<ColoredStatement>>, IEnumerable<ColoredStatement>> {
        internal PropertyResultSelector4() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Identifier lid, Folded<Property, IEnumerable<ColoredStatement>> pacc) {
            return pacc.Result;
        }

        internal static readonly PropertyResultSelector4 PropertyResultSelectorInstance = new PropertyResultSelector4();
    }

    /// <summary>
    /// The positions argument p is ignored, so only the label's folded Result survives.
    /// </summary>
    internal sealed class LabelResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLabel, IEnumerable<ColoredStatement>>, ImmutableArray<Position>, IEnumerable<ColoredStatement>> {
        internal LabelResultSelector() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Folded<ReportLabel, IEnumerable<ColoredStatement>> rlacc, ImmutableArray<Position> p) {
            return rlacc.Result;
        }

        internal static readonly LabelResultSelector LabelResultSelectorInstance = new LabelResultSelector();
    }

    /// <summary>
    /// Behaves like InitialNodeSequence: whatever NodePath is passed in, the captured sequence is
    /// returned.
    /// </summary>
    internal sealed class InitialNodeSequenceFunc : FSharpFunc<NodePath, IEnumerable<ColoredStatement>> {
        public IEnumerable<ColoredStatement> initial;

        internal InitialNodeSequenceFunc(IEnumerable<ColoredStatement> initial) {
            this.initial = initial;
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx) {
            return initial;
        }
    }

    /// <summary>
    /// Joins two label folds lazily, keeping rl1acc's statements ahead of rl2acc's.
    /// </summary>
    internal sealed class AppendLabelResults : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLabel, IEnumerable<ColoredStatement>>, Folded<ReportLabel, IEnumerable<ColoredStatement>>, IEnumerable<ColoredStatement>> {
        internal AppendLabelResults() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Folded<ReportLabel, IEnumerable<ColoredStatement>> rl1acc, Folded<ReportLabel, IEnumerable<ColoredStatement>> rl2acc) {
            return SeqModule.Append(rl1acc.Result, rl2acc.Result);
        }

        internal static readonly AppendLabelResults AppendLabelResultsInstance = new AppendLabelResults();
    }

    /// <summary>
    /// Discards the identifier, text, optional attributes and positions, so this label case
    /// contributes only the captured sequence, whatever its content.
    /// </summary>
    internal sealed class ConstantLabelSequence : OptimizedClosures.FSharpFunc<NodePath, Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>, IEnumerable<ColoredStatement>> {
        public IEnumerable<ColoredStatement> initial;

        internal ConstantLabelSequence(IEnumerable<ColoredStatement> initial) {
            this.initial = initial;
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Identifier lid, string str, FSharpOption<LabelAttributes> attributesOpt, ImmutableArray<Position> p) {
            return initial;
        }
    }

    /// <summary>
    /// The identifier, its list of IdentifierEqualsString pairs and the positions have no effect on
    /// the result, which is always the captured sequence.
    /// </summary>
    internal sealed class ConstantIdentifierSequence : OptimizedClosures.FSharpFunc<NodePath, Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>, IEnumerable<ColoredStatement>> {
        public IEnumerable<ColoredStatement> initial;

        internal ConstantIdentifierSequence(IEnumerable<ColoredStatement> initial) {
            this.initial = initial;
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Identifier lid, FSharpList<IdentifierEqualsString> idss, ImmutableArray<Position> p) {
            return initial;
        }
    }

    /// <summary>
    /// The identifier's Result comes first and the ReportColumns Result follows, so enumeration
    /// keeps that order.
    /// </summary>
    internal sealed class AppendColumnResults : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<ColoredStatement>>, Folded<ReportColumns, IEnumerable<ColoredStatement>>, IEnumerable<ColoredStatement>> {
        internal AppendColumnResults() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<ColoredStatement>> idacc, Folded<ReportColumns, IEnumerable<ColoredStatement>> rcacc) {
            return SeqModule.Append(idacc.Result, rcacc.Result);
        }

        internal static readonly AppendColumnResults AppendColumnResultsInstance = new AppendColumnResults();
    }

    /// <summary>
    /// The Positioning argument does not affect the output; only the identifier and data item
    /// Results are joined, with the identifier first.
    /// </summary>
    internal sealed class AppendDataItemResults : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, IEnumerable<ColoredStatement>>, Folded<ReportDataItems, IEnumerable<ColoredStatement>>, IEnumerable<ColoredStatement>> {
        internal AppendDataItemResults() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Positioning pos, Folded<Identifier, IEnumerable<ColoredStatement>> idacc, Folded<ReportDataItems, IEnumerable<ColoredStatement>> rdiacc) {
            return SeqModule.Append(idacc.Result, rdiacc.Result);
        }

        internal static readonly AppendDataItemResults AppendDataItemResultsInstance = new AppendDataItemResults();
    }

    /// <summary>
    /// Lazily appends the property Result after the identifier Result; an empty identifier Result
    /// leaves just the property's statements.
    /// </summary>
    internal sealed class AppendPropertyResults : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<ColoredStatement>>, Folded<Property, IEnumerable<ColoredStatement>>, IEnumerable<ColoredStatement>> {
        internal AppendPropertyResults() {
        }

        public override IEnumerable<ColoredStatement> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<ColoredStatement>> idacc, Folded<Property, IEnumerable<ColoredStatement>> pacc) {
            return SeqModule.Append(idacc.Result, pacc.Result);
        }

        internal static readonly AppendPropertyResults AppendPropertyResultsInstance = new AppendPropertyResults();
    }

    internal sealed partial class ConstantSequenceFunction5 : FSharpFunc<NodePath, IEnumerable<ColoredStatement>> {
        /// <summary>
        /// Holds the sequence supplied at construction; because the field is public, other code can
        /// read or replace it.
        /// </summary>
        public IEnumerable<ColoredStatement> initial;

        internal ConstantSequenceFunction5(IEnumerable<ColoredStatement> initial) {
            this.initial = initial;
        }
    }
}
