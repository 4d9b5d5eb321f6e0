namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// Reads and writes an object address as <c>{"kind":"ref","objectRef":…}</c> or
/// <c>{"kind":"prismPath","prismPathUri":…}</c>.
/// </summary>
public sealed class McpObjectAddressJsonConverter : McpDuConverter<McpObjectAddress>
{
    public McpObjectAddressJsonConverter() : base(McpDuConverter.DefaultDiscriminator) { }
}
