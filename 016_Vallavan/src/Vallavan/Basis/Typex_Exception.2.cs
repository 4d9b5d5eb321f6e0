using System;

namespace Vallavan.Basis;

public static partial class Typex_Exception
{
    /// <summary><see cref="ContainsInTree"/> under its compiled name.</summary>
    public static bool __n6a176b199d1851bed3500bce<T>(Exception a) where T : Exception => ContainsInTree<T>(a);
}
