/*
 * Raises an exception whose message shows the unexpected declaration reference in F# structured %A
 * formatting, for callers whose result type is int.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;

namespace Folding;

internal static class DeclarationReferenceFailure
{
    internal static int FailUnexpected(DeclarationReference declRef, Unit unitVar0)
    {
        return PrintfModule.PrintFormatToStringThenFail<int, int>(new PrintfFormat<int, Unit, string, int, DeclarationReference>("Unexpected discriminator: %A%P()", new object[]
        {
            declRef
        }, new Type[]
        {
            typeof(DeclarationReference)
        }));
    }
}
