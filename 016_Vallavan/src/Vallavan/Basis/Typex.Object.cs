namespace Vallavan.Basis;
using Microsoft.FSharp.Core;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

using Suppress = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;
[AutoOpen]
public static partial class Typex_Object
{
    /// <summary>
    /// Null in gives null out. Otherwise the value is the object's own ToString.
    /// </summary>
    public static string? Out<a>(a? x) where a : class => x is null ? null : x.ToString();

    ///<summary>.ToString, but tolerates null.</summary>
    public static string ToSafeString(object a) => Typex_Object.SafeOut<object?>(a);
    
    ///<summary>Converts the object to a string, returning defaultValue as fallback if the object is null.</summary>
    public static string ToStringOr(object? @this, string defaultValue) => (@this == null ? defaultValue : Typex_Object.SafeOut<object?>(@this));

}
