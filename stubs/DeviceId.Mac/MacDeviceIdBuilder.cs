// Stand-in for the DeviceId.Mac package (not served here), written from the callers: the macOS part of a
// DeviceIdBuilder (served DeviceId package). Off macOS, OnMac adds nothing.
using DeviceId.CommandExecutors;
using DeviceId.Components;

namespace DeviceId;

/// <summary>Adds components to the DeviceIdBuilder it wraps.</summary>
public class MacDeviceIdBuilder
{
    private readonly DeviceIdBuilder baseBuilder;

    public MacDeviceIdBuilder(DeviceIdBuilder baseBuilder)
    {
        this.baseBuilder = baseBuilder;
    }

    public MacDeviceIdBuilder AddComponent(string name, IDeviceIdComponent component)
    {
        baseBuilder.AddComponent(name, component);
        return this;
    }
}

public static class MacDeviceIdBuilderExtensions
{
    /// <summary>Runs <paramref name="macBuilder"/> on the builder's macOS part when running on macOS.</summary>
    public static DeviceIdBuilder OnMac(this DeviceIdBuilder builder, Action<MacDeviceIdBuilder> macBuilder)
    {
        if (OperatingSystem.IsMacOS())
        {
            macBuilder(new MacDeviceIdBuilder(builder));
        }
        return builder;
    }

    /// <summary>Adds the hardware serial number (IOPlatformSerialNumber of the IOPlatformExpertDevice in the I/O registry).</summary>
    public static MacDeviceIdBuilder AddPlatformSerialNumber(this MacDeviceIdBuilder builder)
        => builder.AddComponent("PlatformSerialNumber", new CommandComponent(
            "ioreg -c IOPlatformExpertDevice -d 2 | awk -F'\"' '/IOPlatformSerialNumber/ { print $4; exit }'",
            CommandExecutor.Bash));
}
