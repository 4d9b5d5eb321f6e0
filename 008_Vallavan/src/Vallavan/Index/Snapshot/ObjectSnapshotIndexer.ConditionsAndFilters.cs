/*
 * Builds search functions over object snapshot results as curried F# function objects (FSharpFunc
 * subclasses), so F# code can apply a context, a property, a list of condition nodes, an
 * identifier key and a position array, one at a time or all at once. The five-argument searches
 * take a folded value, turn its Result into a condition list through findConditions, and pass
 * everything to a curried factory. Each one-argument stage calls an inner function and wraps what
 * comes back, so the next parameter has the declared type, notably FSharpList instead of
 * IEnumerable for condition nodes. The static instances hold no state; the wrappers hold only the
 * inner function they were built with.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;


public static partial class ObjectSnapshotIndexer
{
    internal sealed partial class ConditionContextBinder<c> :
        FSharpFunc<c, FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>>
    {
        /// <summary>
        /// Resolves the context half of the curried search. ForConditionNodes fixes ctx and returns
        /// a function whose condition parameter is IEnumerable, which ConditionPropertyFilter then
        /// receives so the result matches this class's declared FSharpList-based type.
        /// </summary>
        public override FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> Invoke(c ctx)
        {
            FSharpFunc<Property, FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> search =
                ForConditionNodes<c>(ctx);
            return new ConditionPropertyFilter<c>(search);
        }

        /// <summary>
        /// Holds no per-call state, so one shared instance per type argument c is enough.
        /// </summary>
        internal static readonly ConditionContextBinder<c> ContextSearchFactoryInstance = new ConditionContextBinder<c>();
    }

    /// <summary>
    /// A five-argument closure deriving from OptimizedClosures, so an F# caller with all arguments
    /// can invoke it in one call rather than through nested one-argument functions.
    /// </summary>
    internal sealed class TableRelationSearch<c> :
        OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal TableRelationSearch()
        {
        }

        /// <summary>
        /// The folded value is read only through its Result, which supplies the search results that
        /// findConditions reduces to condition nodes; node, k and p pass through unchanged.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(
            c ctx, Property node, Identifier k,
            Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>> leacc,
            ImmutableArray<Position> p)
        {
            // ContextPropertyFactory is a plain one-argument FSharpFunc, not an OptimizedClosures
            // type, so the InvokeFast below has no multi-argument entry point to use.
            FSharpFunc<c, FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>> factory =
                ContextPropertyFactory<c>.ContextPropertyFactoryInstance;
            // InvokeFast therefore applies the arguments one by one: factory.Invoke(ctx) gives a
            // PropertySearchClosure, Invoke(node) a ConditionListSearchClosure, Invoke(conditions)
            // an IdentifierSearchClosure, Invoke(k) a PositionSearchClosure, and Invoke(p) the
            // results.
            return FSharpFunc<c, Property>.InvokeFast(
                factory, ctx, node, findConditions<c>(leacc.Result), k, p);
        }

        /// <summary>
        /// Shared instance, since the closure captures nothing.
        /// </summary>
        internal static readonly TableRelationSearch<c> ConditionFoldSearchInstance = new TableRelationSearch<c>();
    }

    /// <summary>
    /// Wraps findConditions as a first-class function so F# code can pass it where a function value
    /// is expected, such as a map over result sequences.
    /// </summary>
    internal sealed class ConditionListCollector<c> :
        FSharpFunc<IEnumerable<ObjectIndexSearchResult<c>>, FSharpList<ConditionIndexNode<c>>>
    {
        internal ConditionListCollector()
        {
        }

        /// <summary>
        /// The sequence is passed straight to findConditions; any empty or null handling is up to
        /// that method.
        /// </summary>
        public override FSharpList<ConditionIndexNode<c>> Invoke(IEnumerable<ObjectIndexSearchResult<c>> xs)
        {
            return findConditions<c>(xs);
        }

        internal static readonly ConditionListCollector<c> ConditionListCollectorInstance = new ConditionListCollector<c>();
    }

    /// <summary>
    /// Last stage of the ContextPropertyFactory chain: it only forwards the positions to the held
    /// function, so this step adds an extra object per call but changes no data.
    /// </summary>
    internal sealed class PositionSearchClosure<c> :
        FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        /// <summary>
        /// Public and not readonly; it is set once in the constructor, and replacing it later would
        /// change what an already-returned closure searches.
        /// </summary>
        public FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> PositionSearchFunction;

        internal PositionSearchClosure(FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> positionSearchFunction)
        {
            this.PositionSearchFunction = positionSearchFunction;
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(ImmutableArray<Position> positions)
        {
            return PositionSearchFunction.Invoke(positions);
        }
    }

    /// <summary>
    /// Fourth stage: applying the key gives a partial function, which is wrapped so the final
    /// positions step is also a closure of this family.
    /// </summary>
    internal sealed class IdentifierSearchClosure<c> :
        FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        public FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> IdentifierSearchFunction;

        internal IdentifierSearchClosure(FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> identifierSearchFunction)
        {
            this.IdentifierSearchFunction = identifierSearchFunction;
        }

        /// <summary>
        /// The inner function runs on the key at this point; only the position step is deferred.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(Identifier key)
        {
            FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> a = IdentifierSearchFunction.Invoke(key);
            return new PositionSearchClosure<c>(a);
        }
    }

    /// <summary>
    /// Third stage and the only one that changes a type: callers give an FSharpList, but the
    /// function from ForConditionNodes takes IEnumerable.
    /// </summary>
    internal sealed class ConditionListSearchClosure<c> :
        FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>
    {
        public FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> ConditionListSearchFunction;

        internal ConditionListSearchClosure(FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> conditionListSearchFunction)
        {
            this.ConditionListSearchFunction = conditionListSearchFunction;
        }

        /// <summary>
        /// FSharpList implements IEnumerable, so the cast is a reference conversion with no copy;
        /// the same list object goes to the inner function.
        /// </summary>
        public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> Invoke(FSharpList<ConditionIndexNode<c>> tags)
        {
            FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> a =
                ConditionListSearchFunction.Invoke((IEnumerable<ConditionIndexNode<c>>)tags);
            return new IdentifierSearchClosure<c>(a);
        }
    }

    /// <summary>
    /// Second stage: fixes the Property and wraps the returned function so its next parameter is
    /// FSharpList instead of IEnumerable.
    /// </summary>
    internal sealed class PropertySearchClosure<c> :
        FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>
    {
        public FSharpFunc<Property, FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> PropertySearchFunction;

        internal PropertySearchClosure(FSharpFunc<Property, FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> propertySearchFunction)
        {
            this.PropertySearchFunction = propertySearchFunction;
        }

        /// <summary>
        /// For example, Invoke(prop) calls PropertySearchFunction.Invoke(prop) and returns a
        /// ConditionListSearchClosure around that partial function.
        /// </summary>
        public override FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> Invoke(Property property)
        {
            FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> a =
                PropertySearchFunction.Invoke(property);
            return new ConditionListSearchClosure<c>(a);
        }
    }

    /// <summary>
    /// First stage of the chain: binds the context and starts the wrapping that ends at the
    /// position search.
    /// </summary>
    internal sealed class ContextPropertyFactory<c> :
        FSharpFunc<c, FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>>
    {
        internal ContextPropertyFactory()
        {
        }

        /// <summary>
        /// ForConditionNodes(ctx) is called on each Invoke, so each context gets its own search
        /// function.
        /// </summary>
        public override FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> Invoke(c ctx)
        {
            FSharpFunc<Property, FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> a =
                ForConditionNodes<c>(ctx);
            return new PropertySearchClosure<c>(a);
        }

        /// <summary>
        /// Stateless, so TableRelationSearch reuses this single instance for every call.
        /// </summary>
        internal static readonly ContextPropertyFactory<c> ContextPropertyFactoryInstance = new ContextPropertyFactory<c>();
    }

    /// <summary>
    /// Search for a fold step whose value is a list of identifiers: the result comes from
    /// IndexPropertyKey applied to context, property, key and positions.
    /// </summary>
    internal sealed class AtomicFilterSearch<c> :
        OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal AtomicFilterSearch()
        {
        }

        /// <summary>
        /// No conditions are gathered here, unlike TableRelationSearch and ConditionListSearch; the
        /// search is keyed by property and identifier alone.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(
            c ctx, Property node, Identifier k,
            Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> v,
            ImmutableArray<Position> p)
        {
            return IndexPropertyKey<c>(ctx, node, k, p);
        }

        internal static readonly AtomicFilterSearch<c> IdentifierFoldSearchInstance = new AtomicFilterSearch<c>();
    }

    /// <summary>
    /// Same shape as AtomicFilterSearch, for a fold step whose value is a single Identifier.
    /// </summary>
    internal sealed class UnaryFilterSearch<c> :
        OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal UnaryFilterSearch()
        {
        }

        /// <summary>
        /// Results again come from IndexPropertyKey with the same four arguments.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(
            c ctx, Property node, Identifier k,
            Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> v,
            ImmutableArray<Position> p)
        {
            return IndexPropertyKey<c>(ctx, node, k, p);
        }

        internal static readonly UnaryFilterSearch<c> SingleIdentifierFoldSearchInstance = new UnaryFilterSearch<c>();
    }

    /// <summary>
    /// Counterpart of TableRelationSearch for a folded CalcFormula: conditions come from the folded
    /// results, and the search goes through ConditionPropertyBinderFactory's binder instead of
    /// ContextPropertyFactory.
    /// </summary>
    internal sealed class ConditionListSearch<c> :
        OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<CalcFormula, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal ConditionListSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(
            c ctx, Property node, Identifier k,
            Folded<CalcFormula, IEnumerable<ObjectIndexSearchResult<c>>> cfacc,
            ImmutableArray<Position> p)
        {
            // The binder is typed as a plain curried function, so InvokeFast applies it one
            // argument at a time unless the instance is a multi-argument OptimizedClosures type.
            FSharpFunc<c, FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>> binder =
                ConditionPropertyBinderFactory<c>.BinderInstance;
            // findConditions runs on cfacc.Result before the call, so the binder receives the
            // conditions already reduced to a list.
            return FSharpFunc<c, Property>.InvokeFast(
                binder, ctx, node, findConditions<c>(cfacc.Result), k, p);
        }

        internal static readonly ConditionListSearch<c> CalcFormulaFoldSearchInstance = new ConditionListSearch<c>();
    }

    /// <summary>
    /// Same job as ConditionListCollector: findConditions as a function value, with a separate
    /// shared instance.
    /// </summary>
    internal sealed class ResultConditionCollector<c> :
        FSharpFunc<IEnumerable<ObjectIndexSearchResult<c>>, FSharpList<ConditionIndexNode<c>>>
    {
        internal ResultConditionCollector()
        {
        }

        public override FSharpList<ConditionIndexNode<c>> Invoke(IEnumerable<ObjectIndexSearchResult<c>> xs)
        {
            return findConditions<c>(xs);
        }

        internal static readonly ResultConditionCollector<c> ResultConditionCollectorInstance = new ResultConditionCollector<c>();
    }

    /// <summary>
    /// Forwards positions to the held function, like PositionSearchClosure; IdentifierSearchWrapper
    /// uses it as the final stage.
    /// </summary>
    internal sealed class PositionSearchWrapper<c> :
        FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> PositionSearchFunction;

        internal PositionSearchWrapper(FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> positionSearchFunction)
        {
            this.PositionSearchFunction = positionSearchFunction;
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(ImmutableArray<Position> positions)
        {
            return PositionSearchFunction.Invoke(positions);
        }
    }

    /// <summary>
    /// Applies the key to the held function and wraps the result in PositionSearchWrapper for the
    /// last step.
    /// </summary>
    internal sealed class IdentifierSearchWrapper<c> :
        FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        public FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> IdentifierSearchFunction;

        internal IdentifierSearchWrapper(FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> identifierSearchFunction)
        {
            this.IdentifierSearchFunction = identifierSearchFunction;
        }

        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(Identifier key)
        {
            FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> a = IdentifierSearchFunction.Invoke(key);
            return new PositionSearchWrapper<c>(a);
        }
    }

    /// <summary>
    /// Adapts a FSharpList of condition nodes to the IEnumerable-taking function it holds, then
    /// wraps the partial result in IdentifierSearchWrapper.
    /// </summary>
    internal sealed class ConditionListSearchWrapper<c> :
        FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>
    {
        public FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> ConditionListSearchFunction;

        internal ConditionListSearchWrapper(FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> conditionListSearchFunction)
        {
            this.ConditionListSearchFunction = conditionListSearchFunction;
        }

        /// <summary>
        /// The list goes to the inner function by reference through the cast; after that, key and
        /// positions go through IdentifierSearchWrapper and PositionSearchWrapper.
        /// </summary>
        public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> Invoke(FSharpList<ConditionIndexNode<c>> tags)
        {
            FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> a =
                ConditionListSearchFunction.Invoke((IEnumerable<ConditionIndexNode<c>>)tags);
            return new IdentifierSearchWrapper<c>(a);
        }
    }
}
