using Microsoft.FSharp.Collections;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class SymbolsQuery
    {
        /// <summary>
        /// Whether an object's own header is a result: every object when no kind was requested,
        /// the requested object kinds when some were, and none when only member kinds were.
        /// </summary>
        internal static bool acceptsObject(FSharpSet<ObjectType> acceptedObjectTypes, FSharpList<ObjectType> requestedObjectKinds, FSharpList<SymbolKind> requestedMemberKinds, ObjectType objectType) =>
            requestedObjectKinds.IsEmpty ? requestedMemberKinds.IsEmpty : acceptedObjectTypes.Contains(objectType);
    }
}
