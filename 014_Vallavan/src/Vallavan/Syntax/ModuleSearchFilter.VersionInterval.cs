using System.Collections.Frozen;
using System.Numerics;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Collections.ListModule;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System;
using Vallavan;
using Vallavan.Basis;

namespace Vallavan.Syntax;

/// <summary>A filter for module listings: an optional text pattern over the
/// bare module name and an optional compatibility window over Vallavan
/// versions.</summary>
public partial class ModuleSearchFilter {
    /// <summary>The regex pattern for parsing version interval expressions; compiled once and reused across all parse operations.</summary>
    internal static Regex versionIntervalPattern = new Regex("(?<!\\S)(?:(?<lower>\\d+(?:\\.\\d+)*))?\\.\\.(?:(?<upper>\\d+(?:\\.\\d+)*))?(?!\\S)", RegexOptions.Compiled | RegexOptions.IgnoreCase, TimeSpan.FromSeconds(1.0));
}
