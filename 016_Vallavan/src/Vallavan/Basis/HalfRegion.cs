/*
 * A byte-sized internal enum with two values, Lower and Upper.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
internal enum HalfRegion : byte {
    Lower,
    Upper
}
