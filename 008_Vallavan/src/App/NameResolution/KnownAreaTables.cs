/*
 * Gathers static lookup tables for name resolution: a set of virtual declaration kinds, and frozen
 * string-keyed maps to known control areas and action areas.
 */
using System.Collections.Frozen;
using Microsoft.FSharp.Collections;
using Vallavan.Index;

namespace App.NameResolution;

static class KnownAreaTables
{
    internal static readonly FSharpSet<VirtualDeclarationKind>                   VirtualKinds;
    internal static readonly FrozenDictionary<string, KnownControlArea>          ControlAreas;
    internal static readonly FrozenDictionary<string, KnownActionArea>           ActionAreas;
    internal static          int                                                 Revision;
}
