using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The kind of a page group control.
/// </summary>
public enum PageGroupKind
{
    CueGroup,
    Fixed,
    Grid,
    Group,
    Repeater,
}
