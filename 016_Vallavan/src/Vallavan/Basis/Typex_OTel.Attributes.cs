using System.Diagnostics;

namespace Vallavan.Basis;

public static partial class Typex_OTel
{
    /// <summary>Sets one attribute (tag) on the span; a missing span (not sampled) is ignored.</summary>
    public static void SetAttribute(this Activity @this, string key, object value) => @this?.SetTag(key, value);
}
