// Stand-in for the DeviceId.Linux package (not served here), written from the callers: the Linux part of
// a DeviceIdBuilder (served DeviceId package). Off Linux, OnLinux adds nothing.
using DeviceId.Components;

namespace DeviceId;

/// <summary>Adds components to the DeviceIdBuilder it wraps.</summary>
public class LinuxDeviceIdBuilder
{
    private readonly DeviceIdBuilder baseBuilder;

    public LinuxDeviceIdBuilder(DeviceIdBuilder baseBuilder)
    {
        this.baseBuilder = baseBuilder;
    }

    public LinuxDeviceIdBuilder AddComponent(string name, IDeviceIdComponent component)
    {
        baseBuilder.AddComponent(name, component);
        return this;
    }
}

public static class LinuxDeviceIdBuilderExtensions
{
    /// <summary>Runs <paramref name="linuxBuilder"/> on the builder's Linux part when running on Linux.</summary>
    public static DeviceIdBuilder OnLinux(this DeviceIdBuilder builder, Action<LinuxDeviceIdBuilder> linuxBuilder)
    {
        if (OperatingSystem.IsLinux())
        {
            linuxBuilder(new LinuxDeviceIdBuilder(builder));
        }
        return builder;
    }

    /// <summary>Adds the machine id that systemd (or, on older systems, D-Bus) keeps: the first readable of /etc/machine-id and /var/lib/dbus/machine-id.</summary>
    public static LinuxDeviceIdBuilder AddMachineId(this LinuxDeviceIdBuilder builder)
        => builder.AddComponent("MachineID", new FileContentsDeviceIdComponent(["/etc/machine-id", "/var/lib/dbus/machine-id"], false));
}
