/*
 * Keeps one process-wide Flags<T> per enum type T behind static members, so every caller using the
 * same T reads and switches the same shared state.
 */
using System;

namespace Vallavan.Basis;

[Serializable]
public sealed class TypeFlags<T> where T : Enum
{
    /// <summary>
    /// Created once per closed T; creating it triggers the Flags&lt;T&gt; check that rejects
    /// non-[Flags] enums.
    /// </summary>
    internal static Flags<T> state = new Flags<T>();

    public static T State => state.State;

    public static bool IsEnabled(T flags)
    {
        return state.Item(flags);
    }

    public static void Switch(T flags, bool on)
    {
        state.Switch(flags, on);
    }

    public static void On(T flags)
    {
        state.Switch(flags, on: true);
    }

    public static void Off(T flags)
    {
        state.Switch(flags, on: false);
    }
}
