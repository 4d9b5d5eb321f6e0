using System;

namespace Vallavan.Basis;

public static partial class Typex_Exception
{
    /// <summary><see cref="ContainsInTree"/> under a second name.</summary>
    public static bool HasInTree<T>(Exception a) where T : Exception => ContainsInTree<T>(a);
}
