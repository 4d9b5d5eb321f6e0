/*
 * A byte-sized internal enum with three values: Lower, Middle and Upper.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
internal enum Region : byte {
    Lower,
    Middle,
    Upper
}
