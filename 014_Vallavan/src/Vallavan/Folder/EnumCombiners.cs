using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for enum values. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class EnumCombiners<C, A>
{
    public FSharpFunc<C, A> fEnumValueEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<EnumValue, A>, FSharpFunc<Folded<EnumValue, A>, A>>> fEnumValueSequence { get; }
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fEnumValue { get; }

    public EnumCombiners(
        FSharpFunc<C, A> fEnumValueEmpty,
        FSharpFunc<C, FSharpFunc<Folded<EnumValue, A>, FSharpFunc<Folded<EnumValue, A>, A>>> fEnumValueSequence,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fEnumValue)
    {
        this.fEnumValueEmpty = fEnumValueEmpty;
        this.fEnumValueSequence = fEnumValueSequence;
        this.fEnumValue = fEnumValue;
    }
}
