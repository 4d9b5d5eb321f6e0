using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

[CompilationMapping(SourceConstructFlags.Module)]
public static class SymbolKindModule
{
    /// <summary>The object type of an object kind (1 to 20, the same numbers); ValueNone for Any and member kinds.</summary>
    public static FSharpValueOption<ObjectType> tryToObjectType(SymbolKind kind) =>
        (int)kind >= (int)ObjectType.Table && (int)kind <= (int)ObjectType.Entitlement
            ? FSharpValueOption<ObjectType>.NewValueSome((ObjectType)(int)kind)
            : FSharpValueOption<ObjectType>.ValueNone;
}
