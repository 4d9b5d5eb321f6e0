// Stand-in for the DeviceId.Windows package (not served here), written from the callers: the Windows
// part of a DeviceIdBuilder (served DeviceId package), whose components read registry values. Off
// Windows, OnWindows adds nothing and the registry components give no value.
using DeviceId.Components;
using Microsoft.Win32;

namespace DeviceId;

/// <summary>Adds components to the DeviceIdBuilder it wraps.</summary>
public class WindowsDeviceIdBuilder
{
    private readonly DeviceIdBuilder baseBuilder;

    public WindowsDeviceIdBuilder(DeviceIdBuilder baseBuilder)
    {
        this.baseBuilder = baseBuilder;
    }

    public WindowsDeviceIdBuilder AddComponent(string name, IDeviceIdComponent component)
    {
        baseBuilder.AddComponent(name, component);
        return this;
    }
}

public static class WindowsDeviceIdBuilderExtensions
{
    /// <summary>Runs <paramref name="windowsBuilder"/> on the builder's Windows part when running on Windows.</summary>
    public static DeviceIdBuilder OnWindows(this DeviceIdBuilder builder, Action<WindowsDeviceIdBuilder> windowsBuilder)
    {
        if (OperatingSystem.IsWindows())
        {
            windowsBuilder(new WindowsDeviceIdBuilder(builder));
        }
        return builder;
    }

    /// <summary>Adds the value <paramref name="valueName"/> of the key <paramref name="keyName"/> under the hive, read in the given registry view.</summary>
    public static WindowsDeviceIdBuilder AddRegistryValue(this WindowsDeviceIdBuilder builder, string keyName, RegistryView registryView, RegistryHive registryHive, string valueName)
        => builder.AddComponent(valueName, new DeviceIdComponent(() => ReadRegistryValue(registryHive, registryView, keyName, valueName)));

    /// <summary>Adds the machine GUID that Windows sets up at installation (HKLM\SOFTWARE\Microsoft\Cryptography, MachineGuid).</summary>
    public static WindowsDeviceIdBuilder AddMachineGuid(this WindowsDeviceIdBuilder builder)
        => builder.AddRegistryValue(@"SOFTWARE\Microsoft\Cryptography", RegistryView.Registry64, RegistryHive.LocalMachine, "MachineGuid");

    /// <summary>Adds the Windows device id (HKLM\SOFTWARE\Microsoft\SQMClient, MachineId).</summary>
    public static WindowsDeviceIdBuilder AddWindowsDeviceId(this WindowsDeviceIdBuilder builder)
        => builder.AddRegistryValue(@"SOFTWARE\Microsoft\SQMClient", RegistryView.Registry64, RegistryHive.LocalMachine, "MachineId");

    private static string ReadRegistryValue(RegistryHive hive, RegistryView view, string keyName, string valueName)
    {
        if (!OperatingSystem.IsWindows())
        {
            return null;
        }
        try
        {
            using var baseKey = RegistryKey.OpenBaseKey(hive, view);
            using var key = baseKey.OpenSubKey(keyName);
            return key?.GetValue(valueName)?.ToString();
        }
        catch (Exception e) when (e is System.Security.SecurityException or UnauthorizedAccessException or IOException)
        {
            return null;
        }
    }
}
