using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.ALParser.Common;

public static partial class PropertyFactory
{
    /// <summary>The references as objects of the given type, kept as one object-references property.</summary>
    internal static Property MapObjectReferences(FSharpList<Syntax.Reference> refs, ImmutableArray<Position> pos, Identifier id, ObjectType objectType) =>
        Property.NewObjectReferencesProperty((id, ListModule.Map(FSharpFunc<Syntax.Reference, ObjectReference>.FromConverter(r => new ObjectReference(objectType, r)), refs), pos));

    /// <summary>The enum literal a value names: a bare name, or the text of a quoted one; none for any other expression.</summary>
    internal static FSharpValueOption<string> ExtractEnumLiteral(Expression value) => value switch
    {
        Expression.Identifier i => FSharpValueOption<string>.NewValueSome(i.Item.Name),
        Expression.String s => FSharpValueOption<string>.NewValueSome(s.Item.Item1),
        _ => FSharpValueOption<string>.ValueNone,
    };
}
