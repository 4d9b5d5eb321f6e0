using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>An exception that can describe itself to a log writer.</summary>
[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IPrismException
{
    void Write(ILogWriter writer);
}
