/*
 * Holds a mutable set of flags for one [Flags] enum type and changes it only under a per-instance
 * lock. Switch does the read-modify-write of state inside that lock, and On and Off both route
 * through it. State and Item read without the lock and see whichever value was last stored.
 */
using System;
using System.Reflection;
using System.Threading;

namespace Vallavan.Basis;

[Serializable]
public sealed class Flags<T> where T : Enum
{
    /// <summary>
    /// Guards the read-modify-write of state in Switch.
    /// </summary>
    internal Lock gate = new Lock();

    internal T state;

    /// <summary>
    /// Runs once per closed T before first use; if the enum lacks [Flags], the type cannot be used,
    /// and the error surfaces as TypeInitializationException.
    /// </summary>
    static Flags()
    {
        if (!typeof(T).IsDefined(typeof(FlagsAttribute), inherit: false))
        {
            throw new InvalidOperationException("The enum type must be decorated with the [Flags] attribute.");
        }
    }

    public T State => state;

    public bool Item(T flags)
    {
        // True when flags and state share at least one bit, not only when all of flags are set;
        // the zero value always gives false.
        return (bits(state) & bits(flags)) > 0;
    }

    public void Switch(T flags, bool on)
    {
        Lock obj = gate;
        using (Lock.Scope scope = obj.EnterScope())
        {
            T val = state;
            // Combines the values as 64-bit unsigned numbers and converts back to T: OR adds flags
            // and AND-NOT clears them.
            state = on
                ? (T)Enum.ToObject(typeof(T), Convert.ToUInt64(val) | Convert.ToUInt64(flags))
                : (T)Enum.ToObject(typeof(T), Convert.ToUInt64(val) & ~Convert.ToUInt64(flags));
        }
    }

    public void On(T flags)
    {
        this.Switch(flags, on: true);
    }

    public void Off(T flags)
    {
        this.Switch(flags, on: false);
    }

    /// <summary>
    /// Reinterprets the enum's storage as raw unsigned bits by size: 1, 2 or 4 bytes widen to
    /// ulong, and any other size reads all 8 bytes.
    /// </summary>
    internal static ulong bits(T value)
    {
        int num = System.Runtime.CompilerServices.Unsafe.SizeOf<T>();
        switch (num)
        {
            case 1:
            {
                ref byte reference2 = ref System.Runtime.CompilerServices.Unsafe.As<T, byte>(ref value);
                return reference2;
            }
            case 2:
            {
                ref ushort reference = ref System.Runtime.CompilerServices.Unsafe.As<T, ushort>(ref value);
                return reference;
            }
            case 4:
            {
                ref uint reference3 = ref System.Runtime.CompilerServices.Unsafe.As<T, uint>(ref value);
                return reference3;
            }
            default:
            {
                ref ulong reference4 = ref System.Runtime.CompilerServices.Unsafe.As<T, ulong>(ref value);
                return reference4;
            }
        }
    }
}
