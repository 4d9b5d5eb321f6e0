/*
 * Holds the nine fold callbacks for xmlport schema nodes, each a curried F# function that is
 * applied with the context first. Their argument lists mirror the parts of the AbstractXmlPortNode
 * cases, with child nodes, expressions and properties replaced by Folded values. Names, object
 * references and single positions stay unfolded. fNodeEmpty supplies the result for an empty node
 * sequence, and fNodeSequence merges two folded nodes.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for xmlport schema nodes. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class XmlPortCombiners<C, A>
{
    /// <summary>
    /// Takes the folded root node and the schema's positions, and produces the result for the whole
    /// schema.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<ImmutableArray<Position>, A>>> fSchema { get; }
    public FSharpFunc<C, A> fNodeEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<XmlPortNode, A>, A>>> fNodeSequence { get; }
    /// <summary>
    /// Wraps one folded AbstractXmlPortNode together with its positions, so it sees the result of
    /// the node's case.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<AbstractXmlPortNode, A>, FSharpFunc<ImmutableArray<Position>, A>>> fNode { get; }
    /// <summary>
    /// Follows the TableElement parts in order: name, then the ObjectReference unfolded, then the
    /// folded children and the folded properties.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<Property, A>, A>>>>> fTableElement { get; }
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<Property, A>, A>>>> fTextElement { get; }
    /// <summary>
    /// FieldElement stores its source position before its children, but here the single Position
    /// comes last, after the folded children and properties.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, A>>>>>> fFieldElement { get; }
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fTextAttribute { get; }
    /// <summary>
    /// Matches FieldAttribute: the name, the folded source expression and the folded properties,
    /// with the one Position again placed last.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, A>>>>> fFieldAttribute { get; }

    /// <summary>
    /// Stores each callback unchanged and performs no checks. Every property is get-only, so the
    /// set is fixed once built.
    /// </summary>
    public XmlPortCombiners(
        FSharpFunc<C, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<ImmutableArray<Position>, A>>> fSchema,
        FSharpFunc<C, A> fNodeEmpty,
        FSharpFunc<C, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<XmlPortNode, A>, A>>> fNodeSequence,
        FSharpFunc<C, FSharpFunc<Folded<AbstractXmlPortNode, A>, FSharpFunc<ImmutableArray<Position>, A>>> fNode,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<Property, A>, A>>>>> fTableElement,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<Property, A>, A>>>> fTextElement,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<XmlPortNode, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, A>>>>>> fFieldElement,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fTextAttribute,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, A>>>>> fFieldAttribute)
    {
        this.fSchema = fSchema;
        this.fNodeEmpty = fNodeEmpty;
        this.fNodeSequence = fNodeSequence;
        this.fNode = fNode;
        this.fTableElement = fTableElement;
        this.fTextElement = fTextElement;
        this.fFieldElement = fFieldElement;
        this.fTextAttribute = fTextAttribute;
        this.fFieldAttribute = fFieldAttribute;
    }
}
