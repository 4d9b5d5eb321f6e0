using Vallavan.Prism.BcService;

namespace Vallavan.Tests.Workspace;

/// The open-from-Business-Central window's first step: the connection string is the service's URL,
/// its user info the basic credentials, its first segment the instance and ?tenant= the tenant.
public sealed class BcConnectionStringTests
{
    [Fact]
    public void A_connection_string_is_an_on_premises_service_with_basic_credentials()
    {
        var parsed = BcServiceInfo.ServiceInfo.TryParse("http://admin:pa:ss@bc.local:8080/BC/?tenant=t1", false);
        Assert.True(parsed.IsSome);
        var (info, credentials) = parsed.Item;
        var onPrem = info.TryOnPrem.Value;
        Assert.Equal(("bc.local", "BC", "t1"), (onPrem.HostName, onPrem.Instance, onPrem.Tenant.Value));
        Assert.Equal(new BcCredentialManager.BasicCredentials("admin", "pa:ss"), Assert.IsType<BcServiceInfo.Credentials.BasicCredentials>(credentials).Item);
        Assert.True(BcServiceInfo.ServiceInfo.TryParse("ftp://bc.local/BC", false).IsNone);
    }

    [Fact]
    public void Escaped_user_info_gives_the_real_user_and_password()
    {
        var parsed = BcServiceInfo.ServiceInfo.TryParse("http://ad%40min:p%40ss%3Aw%25rd@bc.local:8080/BC/", false);
        var (_, credentials) = parsed.Item;
        Assert.Equal(new BcCredentialManager.BasicCredentials("ad@min", "p@ss:w%rd"), Assert.IsType<BcServiceInfo.Credentials.BasicCredentials>(credentials).Item);
    }
}
