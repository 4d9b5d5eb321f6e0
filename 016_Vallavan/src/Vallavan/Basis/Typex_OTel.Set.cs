using System.Diagnostics;

namespace Vallavan.Basis;

public static partial class Typex_OTel
{
    /// <summary>Tags the span with the value; a failure to tag is swallowed, as SetTagSafe does.</summary>
    public static void Set(this Activity @this, string name, object value) => SetTagSafe(@this, name, value);
}
