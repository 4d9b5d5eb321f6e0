using Vallavan.Services.Dump.Canonical;

namespace Vallavan.Tests.Dump;

public sealed class ProducerKeyTests
{
    /// A module key does not depend on how its GUID is spelled, and a module and a file with the
    /// same text get different keys.
    [Fact]
    public void Module_key_ignores_guid_spelling_and_kinds_do_not_collide()
    {
        var id = Guid.Parse("6a21e9c4-1b7b-4a3e-9d43-2d1e0f5b7c10");
        var key = Producer.moduleKey(id);
        Assert.Equal(key, Identity.composeModuleKey(Normalization.canonicalModuleGuid(" {6A21E9C4-1B7B-4A3E-9D43-2D1E0F5B7C10} ")));
        Assert.NotEqual(key.Item.Item, Identity.composeFilePathKey(Producer.canonicalModuleGuid(id)).Item.Item);
    }
}
