using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// One value of an option list (an Option type's or an OptionMembers property's), as the fold hands
/// it to <c>fOptionValue</c> and to the context builder: the value's name, or None for a blank
/// value. The parser keeps option lists as lists of optional identifiers; only the fold makes these.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class OptionValue
{
    public FSharpOption<Identifier> Identifier { get; }

    public OptionValue(FSharpOption<Identifier> identifier)
    {
        Identifier = identifier;
    }

    public override string ToString() => Identifier == null ? "<blank>" : Identifier.Value.Name;
}
