/*
 * Holds one result-building function for each query node shape, for a fold that walks query
 * elements and calls the matching entry once each child has been folded. Every entry is a curried
 * F# function. All entries share the context type C and the result type A, so one fold yields one
 * kind of result for every query node. The constructor sets the values once, and after that they
 * are only read.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for query elements. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class QueryCombiners<C, A>
{
    /// <summary>
    /// Apply the arguments one Invoke at a time: the context, then the folded elements, then the
    /// positions. For example, fElements.Invoke(c).Invoke(elems).Invoke(positions) returns an A.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<QueryElement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fElements { get; }
    /// <summary>
    /// Builds the result for an empty element list from the context alone.
    /// </summary>
    public FSharpFunc<C, A> fElementEmpty { get; }
    /// <summary>
    /// Unlike fElements, this entry gets no positions, only two folded elements of the same type.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<QueryElement, A>, FSharpFunc<Folded<QueryElement, A>, A>>> fElementSequence { get; }
    public FSharpFunc<C, FSharpFunc<Folded<AbstractQueryElement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fElement { get; }
    /// <summary>
    /// The identifier and the object reference arrive raw and have no result of their own. Only the
    /// nested elements and the property come folded, ahead of the positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<QueryElement, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fQueryDataItem { get; }
    /// <summary>
    /// The optional identifier is folded as a whole, so this entry always gets a result for it,
    /// even when the option holds nothing.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fQueryColumn { get; }
    /// <summary>
    /// Here the second identifier is folded, unlike the raw identifier that comes before it.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fQueryFilter { get; }

    /// <summary>
    /// Each argument is stored unchanged. Several share a type, so passing them in the wrong order
    /// still compiles.
    /// </summary>
    public QueryCombiners(
        FSharpFunc<C, FSharpFunc<Folded<QueryElement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fElements,
        FSharpFunc<C, A> fElementEmpty,
        FSharpFunc<C, FSharpFunc<Folded<QueryElement, A>, FSharpFunc<Folded<QueryElement, A>, A>>> fElementSequence,
        FSharpFunc<C, FSharpFunc<Folded<AbstractQueryElement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fElement,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<QueryElement, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fQueryDataItem,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fQueryColumn,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fQueryFilter)
    {
        this.fElements = fElements;
        this.fElementEmpty = fElementEmpty;
        this.fElementSequence = fElementSequence;
        this.fElement = fElement;
        this.fQueryDataItem = fQueryDataItem;
        this.fQueryColumn = fQueryColumn;
        this.fQueryFilter = fQueryFilter;
    }
}
