using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Vallavan;

namespace Vallavan.Syntax;

public partial class ReferenceComparer: IComparer<Reference> {
    /// <summary>The shared comparer instance.</summary>
    public static IComparer<Reference> instance = new ReferenceComparer();
}
