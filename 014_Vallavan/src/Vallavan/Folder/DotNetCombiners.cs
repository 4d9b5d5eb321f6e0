/*
 * Holds the six curried callbacks a fold calls on .NET assemblies and type declarations: for each,
 * an empty case taking only the context, a sequence case taking two folded children, and a
 * single-item case. Every callback is an F# function that takes the context C first and returns A,
 * and the record attribute lets F# code build the set as a record.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for .NET assemblies and type declarations. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DotNetCombiners<C, A>
{
    public FSharpFunc<C, A> fDotNetAssemblyEmpty { get; }
    /// <summary>
    /// Takes two folded assemblies and, unlike fDotNetAssembly, no positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<DotNetAssembly, A>, FSharpFunc<Folded<DotNetAssembly, A>, A>>> fDotNetAssemblySequence { get; }
    /// <summary>
    /// After the context come the Identifier as a plain value, the folded properties, the folded
    /// type declarations and finally the positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<DotNetTypeDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fDotNetAssembly { get; }
    public FSharpFunc<C, A> fDotNetTypeDeclarationEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<DotNetTypeDeclaration, A>, FSharpFunc<Folded<DotNetTypeDeclaration, A>, A>>> fDotNetTypeDeclarationSequence { get; }
    /// <summary>
    /// The Expression and the optional Identifier are passed raw rather than folded, so the
    /// callback gets no child result for them; only the properties arrive with a result.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Expression, FSharpFunc<FSharpOption<Identifier>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fDotNetTypeDeclaration { get; }

    public DotNetCombiners(
        FSharpFunc<C, A> fDotNetAssemblyEmpty,
        FSharpFunc<C, FSharpFunc<Folded<DotNetAssembly, A>, FSharpFunc<Folded<DotNetAssembly, A>, A>>> fDotNetAssemblySequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<DotNetTypeDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fDotNetAssembly,
        FSharpFunc<C, A> fDotNetTypeDeclarationEmpty,
        FSharpFunc<C, FSharpFunc<Folded<DotNetTypeDeclaration, A>, FSharpFunc<Folded<DotNetTypeDeclaration, A>, A>>> fDotNetTypeDeclarationSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Expression, FSharpFunc<FSharpOption<Identifier>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fDotNetTypeDeclaration)
    {
        this.fDotNetAssemblyEmpty = fDotNetAssemblyEmpty;
        this.fDotNetAssemblySequence = fDotNetAssemblySequence;
        this.fDotNetAssembly = fDotNetAssembly;
        this.fDotNetTypeDeclarationEmpty = fDotNetTypeDeclarationEmpty;
        this.fDotNetTypeDeclarationSequence = fDotNetTypeDeclarationSequence;
        this.fDotNetTypeDeclaration = fDotNetTypeDeclaration;
    }
}
