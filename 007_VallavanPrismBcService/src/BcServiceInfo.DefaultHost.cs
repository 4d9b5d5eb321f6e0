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
}
