/*
 * Accepts DisposeAction values through a single Add method.
 */
using Microsoft.FSharp.Core;
namespace Vallavan.Basis.Cleanup;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface ITaglessCleanupQueue
{
    void Add(DisposeAction action);
}
