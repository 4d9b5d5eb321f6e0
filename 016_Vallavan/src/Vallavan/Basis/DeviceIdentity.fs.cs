/*
 * Wraps identity readers so that each is read at most once, and supplies helpers that add registry
 * and platform values to DeviceId builders. readOnce pairs a caller's reader with a new lock and a
 * mutable cache cell inside ReadOnceClosure. IdentityValues passes the WindowsProductReader and
 * MachineReader instances to readOnce, and this class returns those closures.
 */
using Microsoft.FSharp.Core;
using DeviceId;
using Microsoft.Win32;
using System;

namespace Vallavan.Basis;

internal static partial class DeviceIdentity
{
    /// <summary>
    /// Every call makes a fresh gate and cache, so two wrappers around the same reader each read
    /// once. Example: the first Invoke runs read and stores "X", and every later Invoke returns "X"
    /// without calling read.
    /// </summary>
    internal static FSharpFunc<Unit, string> readOnce(FSharpFunc<Unit, string> read)
    {
        var gate = new object();
        FSharpRef<FSharpValueOption<string>> cached = new FSharpRef<FSharpValueOption<string>>(
            FSharpValueOption<string>.ValueNone
            );
        return new ReadOnceClosure(read, gate, cached);
    }

    /// <summary>
    /// Reads ProductId under the Windows NT CurrentVersion key in HKEY_LOCAL_MACHINE through the
    /// 64-bit registry view, whatever the bitness of the process.
    /// </summary>
    internal static void addWindowsProductId(WindowsDeviceIdBuilder builder) => builder
        .AddRegistryValue(
            "Software\\Microsoft\\Windows NT\\CurrentVersion",
            RegistryView.Registry64,
            RegistryHive.LocalMachine,
            "ProductId"
        );

    /// <summary>
    /// Both properties read the IdentityValues fields, so the closures are created once, when that
    /// type's static constructor runs.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Unit, string> windowsProduct => AgentRuntime.IdentityValues.WindowsProduct;

    internal static Microsoft.FSharp.Core.FSharpFunc<Unit, string> machine => AgentRuntime.IdentityValues.Machine;

    [Serializable]
    internal sealed class ReadOnceClosure : FSharpFunc<Unit, string>
    {
        public FSharpFunc<Unit, string> read;
        public object gate;
        public FSharpRef<FSharpValueOption<string>> cached;

        internal ReadOnceClosure(FSharpFunc<Unit, string> read, object gate, FSharpRef<FSharpValueOption<string>> cached)
        {
            this.read = read;
            this.gate = gate;
            this.cached = cached;
        }

        public override string Invoke(Unit unitVar0)
        {
            // The lock covers both the check and the read. Concurrent first callers therefore wait
            // and the reader runs only once, but a slow reader blocks every caller until it
            // returns.
            lock (gate)
            {
                FSharpValueOption<string> matchValue = cached.contents;
                string result;
                if (matchValue.IsValueSome)
                {
                    result = matchValue.Value;
                }
                else
                {
                    // If read throws, nothing is cached and the exception propagates, so the next
                    // call reads again. A null result is stored as ValueSome(null) and is returned
                    // afterwards without rereading.
                    string attempt = read.Invoke(null);
                    cached.contents = FSharpValueOption<string>.NewValueSome(attempt);

                    result = attempt;
                }

                return result;
            }
        }
    }

    [Serializable]
    internal sealed partial class WindowsProductReader : FSharpFunc<Unit, string>
    {
        internal WindowsProductReader()
        {
        }

        internal static readonly WindowsProductReader Instance = new WindowsProductReader();
    }

    [Serializable]
    internal sealed partial class MachineReader : FSharpFunc<Unit, string>
    {
        internal MachineReader()
        {
        }

        internal static readonly MachineReader Instance = new MachineReader();
    }

    [Serializable]
    internal static class MacSerialNumberAdder
    {
        internal static void Invoke(MacDeviceIdBuilder b)
        {
            MacDeviceIdBuilderExtensions.AddPlatformSerialNumber(b);
        }
    }

    [Serializable]
    internal static class LinuxMachineIdAdder
    {
        internal static void Invoke(LinuxDeviceIdBuilder b)
        {
            LinuxDeviceIdBuilderExtensions.AddMachineId(b);
        }
    }
}
