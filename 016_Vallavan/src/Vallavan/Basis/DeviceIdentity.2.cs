using DeviceId;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

internal static partial class DeviceIdentity
{
    internal sealed partial class WindowsProductReader
    {
        /// <summary>The device id from the Windows product id (empty of components off Windows).</summary>
        public override string Invoke(Unit unitVar) =>
            new DeviceIdBuilder().OnWindows(addWindowsProductId).ToString();
    }

    internal sealed partial class MachineReader
    {
        /// <summary>The device id of this machine from what each platform offers: Windows' device id and machine GUID, Linux's machine id, the Mac's serial number.</summary>
        public override string Invoke(Unit unitVar) =>
            new DeviceIdBuilder()
                .OnWindows(windows =>
                {
                    AgentRuntime.IdentityValues.WindowsDeviceIdAdder.Invoke(windows);
                    AgentRuntime.IdentityValues.WindowsMachineGuidAdder.Invoke(windows);
                })
                .OnLinux(LinuxMachineIdAdder.Invoke)
                .OnMac(MacSerialNumberAdder.Invoke)
                .ToString();
    }
}
