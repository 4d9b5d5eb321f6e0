using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>The edition an application profile belongs to.</summary>
[CompilationMapping(SourceConstructFlags.ObjectType)]
public enum ProfileEdition
{
    Developer = 0,
    Standard = 1,
    Community = 2
}
