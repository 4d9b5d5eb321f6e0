using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.ListModule;
using System;
using Vallavan;
using Vallavan.Basis;

namespace Vallavan.Syntax;

public partial class UnqualifiedNameObjectReferenceEqualityComparer: IEqualityComparer<ObjectReference> {
    /// <summary>The shared comparer instance, created on first use.</summary>
    public static Lazy<IEqualityComparer<ObjectReference>> instance = LazyExtensions.Create(FuncConvert.FromFunc<Unit, IEqualityComparer<ObjectReference>>(_ => new UnqualifiedNameObjectReferenceEqualityComparer()));
}
