using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>How urgent a site notice is.</summary>
[CompilationMapping(SourceConstructFlags.ObjectType)]
public enum NoticeSeverity
{
    Information = 0,
    Warning = 1,
    Critical = 2
}
