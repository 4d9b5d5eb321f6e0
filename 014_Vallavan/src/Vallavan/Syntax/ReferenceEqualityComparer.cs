using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System;
using Vallavan;

namespace Vallavan.Syntax;

public partial class ReferenceEqualityComparer: IEqualityComparer<Reference> {
    /// <summary>The shared comparer instance, created on first use.</summary>
    public static Lazy<IEqualityComparer<Reference>> instance = LazyExtensions.Create(FuncConvert.FromFunc<Unit, IEqualityComparer<Reference>>(_ => new ReferenceEqualityComparer()));
}
