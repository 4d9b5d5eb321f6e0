namespace Vallavan.Basis;

public static partial class Typex_Object
{
    /// <summary>The value's ToString; the empty string for null.</summary>
    public static string SafeOut<a>(a x) => x is null ? "" : x.ToString() ?? "";

    /// <summary><see cref="SafeOut"/> under a second name.</summary>
    public static string ToStringOrEmpty<a>(a value) => SafeOut(value);
}
