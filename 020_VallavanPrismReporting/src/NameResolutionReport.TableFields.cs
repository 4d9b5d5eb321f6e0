/*
 * Supplies the callbacks that fold a syntax tree into one lazy sequence of NameResolutionResult
 * values, for data set changes, keys, properties, fields, system fields, field groups and query
 * elements. Constant callbacks return a stored seed sequence. Pair callbacks put the first child's
 * result before the second's, and wrapper callbacks pass one child's result through unchanged. The
 * five-argument builders return a second object that waits for the node's positions, so a full
 * call takes five arguments and then the position array. None of these callbacks reads the
 * NodePath, and because Enumerable.Concat defers its work, nothing is computed until the final
 * sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    /// <summary>
    /// Callback for a data set change node that forwards the change's folded result as the node's
    /// result.
    /// </summary>
    internal sealed class ChangeResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.ConcreteDataSetChange, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        internal ChangeResultSelector()
        {
        }

        /// <summary>
        /// The context and position array are not read. Whatever sequence the child fold produced,
        /// including an empty one, is returned by reference.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.ConcreteDataSetChange, IEnumerable<NameResolutionResult>> cdscacc, ImmutableArray<Vallavan.Syntax.Position> pos) => cdscacc.Result;

        /// <summary>
        /// The class keeps no per-call state, so one shared instance serves every fold.
        /// </summary>
        internal static readonly ChangeResultSelector Instance = new ChangeResultSelector();
    }

    /// <summary>
    /// Returns the same seed sequence for any context it is given.
    /// </summary>
    internal sealed class ConstantResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stored once at construction and handed out unchanged on each call. If it is null, a
        /// later Concat that receives it throws ArgumentNullException at the point Concat is
        /// called.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal ConstantResolver(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// Each call returns the same object, so a seed that is mutable or single-pass is seen by
        /// every node that uses it.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }

    /// <summary>
    /// Combines the folded results of two consecutive keys into one sequence.
    /// </summary>
    internal sealed class KeyResultAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Key, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.Key, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal KeyResultAppender()
        {
        }

        /// <summary>
        /// The order is kept: if k1acc.Result is [a] and k2acc.Result is [b, c], the result
        /// enumerates a, b, c. Concat is lazy, so the two inputs are only walked when this sequence
        /// is enumerated.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.Key, IEnumerable<NameResolutionResult>> k1acc, Folded<Vallavan.Syntax.Key, IEnumerable<NameResolutionResult>> k2acc) => k1acc.Result.Concat(k2acc.Result);

        internal static readonly KeyResultAppender Instance = new KeyResultAppender();
    }

    /// <summary>
    /// First stage of the property callback. It takes the context, flag, name, folded field list
    /// and folded property, and returns a function that still needs the positions.
    /// </summary>
    internal sealed class PropertyResolutionBuilder : OptimizedClosures.FSharpFunc<NodePath, bool, Vallavan.Syntax.Identifier, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>>
    {
        internal PropertyResolutionBuilder()
        {
        }

        /// <summary>
        /// The flag e and identifier n are passed on to the thunk but do not affect the sequence it
        /// produces.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, bool e, Vallavan.Syntax.Identifier n, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
        {
            // A new thunk is made on each call because it holds this node's accumulators. The
            // builder itself is a shared singleton.
            return new PropertyResolutionThunk(this, ctx, e, n, fieldsacc, pacc);
        }

        internal static readonly PropertyResolutionBuilder Instance = new PropertyResolutionBuilder();
    }

    /// <summary>
    /// Second stage of the property callback. It holds the first-stage arguments until the position
    /// array is supplied.
    /// </summary>
    internal sealed class PropertyResolutionThunk : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Back-reference to the builder that created this thunk. Invoke does not read it.
        /// </summary>
        public PropertyResolutionBuilder Builder;
        public NodePath ctx;
        public bool e;
        public Vallavan.Syntax.Identifier n;
        public Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc;
        public Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc;

        internal PropertyResolutionThunk(PropertyResolutionBuilder builder, NodePath ctx, bool e, Vallavan.Syntax.Identifier n, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
        {
            Builder = builder;
            this.ctx = ctx;
            this.e = e;
            this.n = n;
            this.fieldsacc = fieldsacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// Field-list results come first, then property results. Of the stored values, only
        /// fieldsacc and pacc decide the output, and the position array is ignored.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Vallavan.Syntax.Position> p) => fieldsacc.Result.Concat(pacc.Result);
    }

    /// <summary>
    /// Wrapper for a node with a single key child, which returns that key's folded result as-is.
    /// </summary>
    internal sealed class KeyResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Key, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        internal KeyResultSelector()
        {
        }

        /// <summary>
        /// Same pass-through shape as the change selector, differing only in the child type.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.Key, IEnumerable<NameResolutionResult>> kacc, ImmutableArray<Vallavan.Syntax.Position> p) => kacc.Result;

        internal static readonly KeyResultSelector Instance = new KeyResultSelector();
    }

    /// <summary>
    /// Joins the results of two adjacent fields, first field first.
    /// </summary>
    internal sealed class FieldResultAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Field, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.Field, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal FieldResultAppender()
        {
        }

        /// <summary>
        /// Repeated pairing gives left-to-right order: fields f1, f2 and f3 folded as (f1, f2) and
        /// then with f3 enumerate f1's results, then f2's, then f3's.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.Field, IEnumerable<NameResolutionResult>> f1acc, Folded<Vallavan.Syntax.Field, IEnumerable<NameResolutionResult>> f2acc) => f1acc.Result.Concat(f2acc.Result);

        internal static readonly FieldResultAppender Instance = new FieldResultAppender();
    }

    /// <summary>
    /// Callback for a field that carries a tuple header, a type definition and a property.
    /// </summary>
    internal sealed class FieldIndexResolver : OptimizedClosures.FSharpFunc<NodePath, Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition>, Folded<Vallavan.Syntax.TypeDefinition, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        internal FieldIndexResolver()
        {
        }

        /// <summary>
        /// The tuple fh and the positions are not read. The result is the type definition's results
        /// followed by the property's results.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition> fh, Folded<Vallavan.Syntax.TypeDefinition, IEnumerable<NameResolutionResult>> tdacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc, ImmutableArray<Vallavan.Syntax.Position> p) => tdacc.Result.Concat(pacc.Result);

        internal static readonly FieldIndexResolver Instance = new FieldIndexResolver();
    }

    /// <summary>
    /// Seed callback for a single system field, giving the same stored sequence no matter which
    /// field is passed.
    /// </summary>
    internal sealed class SystemFieldConstant : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.SystemField, IEnumerable<NameResolutionResult>>
    {
        public IEnumerable<NameResolutionResult> initial;

        internal SystemFieldConstant(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// The sf argument is ignored, so every system field contributes the same seed.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Vallavan.Syntax.SystemField sf) => initial;
    }

    /// <summary>
    /// Builds the system field list result as the head field's results followed by the results for
    /// the rest of the list.
    /// </summary>
    internal sealed class SystemFieldListResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.SystemField, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Vallavan.Syntax.SystemField>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal SystemFieldListResolver()
        {
        }

        /// <summary>
        /// For a list of three system fields, each with seed [s], the folded results are [s], [s,
        /// s] and then [s, s, s]. Each step adds one Concat layer without copying.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.SystemField, IEnumerable<NameResolutionResult>> sfacc, Folded<FSharpList<Vallavan.Syntax.SystemField>, IEnumerable<NameResolutionResult>> sfsacc) => sfacc.Result.Concat(sfsacc.Result);

        internal static readonly SystemFieldListResolver Instance = new SystemFieldListResolver();
    }

    /// <summary>
    /// Callback for a field written as an identifier with a property.
    /// </summary>
    internal sealed class FieldIdentifierPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Identifier, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        internal FieldIdentifierPropertyResolver()
        {
        }

        /// <summary>
        /// The identifier's results come before the property's results, and the position array is
        /// ignored.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.Identifier, IEnumerable<NameResolutionResult>> idacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc, ImmutableArray<Vallavan.Syntax.Position> p) => idacc.Result.Concat(pacc.Result);

        internal static readonly FieldIdentifierPropertyResolver Instance = new FieldIdentifierPropertyResolver();
    }

    /// <summary>
    /// Wrapper that returns the folded result of a single field child.
    /// </summary>
    internal sealed class FieldResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Field, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        internal FieldResolver()
        {
        }

        /// <summary>
        /// The child's sequence is returned by reference, so enumerating the node's result
        /// enumerates the child's.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.Field, IEnumerable<NameResolutionResult>> facc, ImmutableArray<Vallavan.Syntax.Position> p) => facc.Result;

        internal static readonly FieldResolver Instance = new FieldResolver();
    }

    /// <summary>
    /// Seed callback with the same behaviour as ConstantResolver, used at a different node kind.
    /// </summary>
    internal sealed class ConstantNodeResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        public IEnumerable<NameResolutionResult> initial;

        internal ConstantNodeResolver(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }

    /// <summary>
    /// Joins the results of two adjacent field groups, first group first.
    /// </summary>
    internal sealed class FieldGroupResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal FieldGroupResolver()
        {
        }

        /// <summary>
        /// Each call wraps both inputs in one new lazy sequence. Enumerating a long chain therefore
        /// passes through one wrapper for each join.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<NameResolutionResult>> fg1acc, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<NameResolutionResult>> fg2acc) => fg1acc.Result.Concat(fg2acc.Result);

        internal static readonly FieldGroupResolver Instance = new FieldGroupResolver();
    }

    /// <summary>
    /// First stage of the field group callback that has an optional number, a name, a field list
    /// and a property.
    /// </summary>
    internal sealed class FieldGroupOptionalResolver : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<int>, Vallavan.Syntax.Identifier, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>>
    {
        internal FieldGroupOptionalResolver()
        {
        }

        public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, FSharpOption<int> no, Vallavan.Syntax.Identifier id, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
        {
            // The optional number and the identifier are kept in the thunk but have no effect on
            // its result. An absent number (None) is handled the same as a present one.
            return new OptionalIdentifierThunk(this, ctx, no, id, fieldsacc, pacc);
        }

        internal static readonly FieldGroupOptionalResolver Instance = new FieldGroupOptionalResolver();
    }

    /// <summary>
    /// Second stage of the optional-number field group callback. It waits for the position array.
    /// </summary>
    internal sealed class OptionalIdentifierThunk : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        public FieldGroupOptionalResolver Builder;
        public NodePath ctx;
        public FSharpOption<int> no;
        public Vallavan.Syntax.Identifier id;
        public Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc;
        public Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc;

        internal OptionalIdentifierThunk(FieldGroupOptionalResolver builder, NodePath ctx, FSharpOption<int> no, Vallavan.Syntax.Identifier id, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
        {
            Builder = builder;
            this.ctx = ctx;
            this.no = no;
            this.id = id;
            this.fieldsacc = fieldsacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// Field-list results first, then property results. The result does not depend on no, id or
        /// the positions.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Vallavan.Syntax.Position> p) => fieldsacc.Result.Concat(pacc.Result);
    }

    /// <summary>
    /// First stage of the field group modification callback. It takes a folded identifier, the
    /// modification value, a folded field list and a folded property.
    /// </summary>
    internal sealed class FieldGroupModificationBuilder : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Identifier, IEnumerable<NameResolutionResult>>, Vallavan.Syntax.FieldGroupModification, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>>, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>>
    {
        internal FieldGroupModificationBuilder()
        {
        }

        public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Folded<Vallavan.Syntax.Identifier, IEnumerable<NameResolutionResult>> aidacc, Vallavan.Syntax.FieldGroupModification fgm, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
        {
            // The modification value fgm is stored without being inspected, so every kind of
            // modification produces results the same way.
            return new FieldGroupModificationThunk(this, ctx, aidacc, fgm, fieldsacc, pacc);
        }

        internal static readonly FieldGroupModificationBuilder Instance = new FieldGroupModificationBuilder();
    }

    /// <summary>
    /// Second stage of the modification callback. It holds the three accumulators until positions
    /// arrive.
    /// </summary>
    internal sealed class FieldGroupModificationThunk : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        public FieldGroupModificationBuilder Builder;
        public NodePath ctx;
        public Folded<Vallavan.Syntax.Identifier, IEnumerable<NameResolutionResult>> aidacc;
        public Vallavan.Syntax.FieldGroupModification fgm;
        public Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc;
        public Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc;

        internal FieldGroupModificationThunk(FieldGroupModificationBuilder builder, NodePath ctx, Folded<Vallavan.Syntax.Identifier, IEnumerable<NameResolutionResult>> aidacc, Vallavan.Syntax.FieldGroupModification fgm, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<NameResolutionResult>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
        {
            Builder = builder;
            this.ctx = ctx;
            this.aidacc = aidacc;
            this.fgm = fgm;
            this.fieldsacc = fieldsacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// Three-way concatenation in a fixed order: the identifier's results, then the field
        /// list's, then the property's. For [i], [f1, f2] and [p] this gives i, f1, f2, p.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Vallavan.Syntax.Position> p) { return aidacc.Result.Concat(fieldsacc.Result).Concat(pacc.Result); }
    }

    /// <summary>
    /// Wrapper that returns the folded result of a single field group child.
    /// </summary>
    internal sealed class FieldGroupPositionResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        internal FieldGroupPositionResolver()
        {
        }

        /// <summary>
        /// The position array is ignored, so the node's result is exactly the group's result.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<NameResolutionResult>> fgacc, ImmutableArray<Vallavan.Syntax.Position> p) => fgacc.Result;

        internal static readonly FieldGroupPositionResolver Instance = new FieldGroupPositionResolver();
    }

    /// <summary>
    /// Wrapper that returns the folded result of a single query element child.
    /// </summary>
    internal sealed class QueryElementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.QueryElement, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
    {
        internal QueryElementResolver()
        {
        }

        /// <summary>
        /// Forwards eacc.Result unchanged. Any filtering of results happens in the callbacks that
        /// produced it.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Vallavan.Syntax.QueryElement, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Vallavan.Syntax.Position> p) => eacc.Result;

        internal static readonly QueryElementResolver Instance = new QueryElementResolver();
    }

    /// <summary>
    /// Third seed callback with the same behaviour, returning the stored sequence for any path.
    /// </summary>
    internal sealed class ConstantPathResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        public IEnumerable<NameResolutionResult> initial;

        internal ConstantPathResolver(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// Each call returns the same stored instance.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }
}
