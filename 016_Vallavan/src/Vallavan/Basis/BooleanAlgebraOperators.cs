/*
 * Supplies logical implication as an auto-opened F# operator.
 */
using Microsoft.FSharp.Core;
using System.Runtime.CompilerServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis;
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class BooleanAlgebraOperators {
    /// <summary>
    /// The result is false only when p is true and q is false; for example, false --&gt; anything
    /// is true.
    /// </summary>
    [SpecialName]
    [CompilationArgumentCounts([1, 1])]
    public static bool op_MinusMinusGreater(bool p, bool q) => 
        !p || q;
}
