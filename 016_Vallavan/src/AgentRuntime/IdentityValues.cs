/*
 * Holds two identity strings, the Windows product value and the machine value, each wrapped by
 * DeviceIdentity.readOnce so its reader runs once and later calls return the cached string. The
 * static constructor builds both closures, and DeviceIdentity.windowsProduct and
 * DeviceIdentity.machine return these fields. Nested helpers match assembly metadata whose key is
 * "ReleaseChannel" and add the Windows device id or machine GUID to a DeviceId builder.
 */
using System;
using System.Reflection;
using DeviceId;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace AgentRuntime
{
    internal static class IdentityValues
    {
        /// <summary>
        /// Reading this closure takes a lock shared only with other calls to the same closure.
        /// </summary>
        internal static readonly FSharpFunc<Unit, string> WindowsProduct;

        internal static readonly FSharpFunc<Unit, string> Machine;

        internal static int Initialized;

        internal static int Reserved = 0;

        static IdentityValues()
        {
            // Each readOnce call creates its own lock and cache, so the two values are cached
            // independently.
            WindowsProduct = DeviceIdentity.readOnce(DeviceIdentity.WindowsProductReader.Instance);
            Machine = DeviceIdentity.readOnce(DeviceIdentity.MachineReader.Instance);
            Initialized = 0;
        }

        [Serializable]
        internal sealed class ReleaseChannelMatcher : FSharpFunc<AssemblyMetadataAttribute, bool>
        {
            internal ReleaseChannelMatcher()
            {
            }

            public override bool Invoke(AssemblyMetadataAttribute a)
            {
                // The comparison is ordinal, so a key that differs only in letter case does not
                // match.
                return string.Equals(a.Key, "ReleaseChannel", StringComparison.Ordinal);
            }

            internal static readonly ReleaseChannelMatcher Instance = new ReleaseChannelMatcher();
        }

        [Serializable]
        internal static class WindowsDeviceIdAdder
        {
            internal static void Invoke(WindowsDeviceIdBuilder x)
            {
                WindowsDeviceIdBuilderExtensions.AddWindowsDeviceId(x);
            }
        }

        [Serializable]
        internal static class WindowsMachineGuidAdder
        {
            internal static void Invoke(WindowsDeviceIdBuilder x)
            {
                WindowsDeviceIdBuilderExtensions.AddMachineGuid(x);
            }
        }
    }
}
