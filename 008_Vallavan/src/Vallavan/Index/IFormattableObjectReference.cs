using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// An object reference as far as it is known, for display: its type, and its module, id, name and
/// qualified name where they are known (ObjectReferenceFormat turns it into text).
/// </summary>
public interface IFormattableObjectReference
{
    FSharpValueOption<IFormattableModuleReference> Module { get; }

    FSharpValueOption<string> Name { get; }

    FSharpValueOption<QualifiedName> QualifiedName { get; }

    FSharpValueOption<int> Id { get; }

    ObjectType Type { get; }
}
