using Vallavan.Graph;

namespace Vallavan.Tests.Graph;

/// <summary>Literal infos order by value first; the literal only breaks ties.</summary>
public sealed class SemanticLiteralInfoTests
{
    static SemanticLiteralInfo<int> Info(int value, string literal) =>
        new(value, literal, PropertyType.Default, PropertyType.Default, SuperEdge.None);

    [Fact]
    public void SmallerValueSortsFirstWhateverTheLiteral() =>
        Assert.True(Info(1, "b").CompareTo(Info(2, "a")) < 0);
}
