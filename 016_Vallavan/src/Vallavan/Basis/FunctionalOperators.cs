/*
 * Provides apply, which invokes a unit-taking function with null as its unit argument and returns
 * its result.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class FunctionalOperators {
    public static A apply<A>(FSharpFunc<Unit, A> f) =>
        f.Invoke(null);
}
