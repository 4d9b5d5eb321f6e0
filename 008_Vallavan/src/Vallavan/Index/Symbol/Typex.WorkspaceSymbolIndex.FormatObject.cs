using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class Typex_WorkspaceSymbolIndex
{
    /// <summary>An object reference of a module written in the given format, looked up in the index.</summary>
    public static string FormatObjectReference(WorkspaceSymbolIndex @this, QualifiedObjectReference objectRef, ObjectReferenceFormat format) =>
        format.ToString(@this.Formattable(new QualifiableObjectReference(Microsoft.FSharp.Core.FSharpValueOption<System.Guid>.NewValueSome(objectRef.Module), objectRef.Object), null));
}
