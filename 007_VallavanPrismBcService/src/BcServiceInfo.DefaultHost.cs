namespace Vallavan.Prism.BcService;

public static partial class BcServiceInfo
{
    /// <summary>
    /// The host used in service URLs: an empty or blank host name stands for this machine.
    /// </summary>
    internal static string defaultHost(string hostName)
    {
        return string.IsNullOrWhiteSpace(hostName) ? "localhost" : hostName;
    }

    /// <summary>The application service's port when none is given: 443 with SSL, 80 without.</summary>
    public static ushort DefaultApplicationPort(bool useSsl) => useSsl ? (ushort)443 : (ushort)80;

    /// <summary>The OData services' port when none is given, as DefaultOf and BaseUrl take it.</summary>
    public const ushort DefaultODataPort = 7048;

    /// <summary>The developer services' port when none is given, as DefaultOf and BaseUrl take it.</summary>
    public const ushort DefaultDeveloperPort = 7049;
}
