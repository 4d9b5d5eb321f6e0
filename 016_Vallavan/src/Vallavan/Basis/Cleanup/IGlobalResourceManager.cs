/*
 * Receives notice of one new resource and of a number of dead ones.
 */
using Microsoft.FSharp.Core;
namespace Vallavan.Basis.Cleanup;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IGlobalResourceManager
{
    void OnNew();
    void OnDead(int count);
}
