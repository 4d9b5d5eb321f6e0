using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>The positions of a declaration from its first to its last token.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AlPositions
{
    public static ImmutableArray<Position> Of(Position first, Position last) => ImmutableArray.Create(first, last);
}
