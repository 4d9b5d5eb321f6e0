/*
 * Builds a DispatchIndex in which every map is an empty FrozenDictionary except the page run map,
 * which sends object 42 to node 7. It then checks TryFindObjectLevelNode, which picks a map by the
 * label name it is given and looks up the object id in it.
 */
using System.Collections.Frozen;
using Vallavan.Graph;

namespace Vallavan.Tests.Graph;

/// <summary>
/// A dispatch index whose page 42 runs through node 7: 013's object-level lookup finds the node by
/// the runtime label name, and misses for an empty map or an unknown name.
/// </summary>
public sealed class DispatchIndexTests
{
    /// <summary>
    /// A frozen empty dictionary of any key type that maps to node ids.
    /// </summary>
    static FrozenDictionary<K, int> Empty<K>() where K : notnull => FrozenDictionary<K, int>.Empty;

    static DispatchIndex Index()
    {
        // This is the first map given to PageDispatchIndex, and the test below shows that the
        // label "RunPageDispatch" reads from it.
        var runPage = new Dictionary<int, int> { [42] = 7 }.ToFrozenDictionary();
        var table = new TableDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<TableManipulationDispatch>(),
            Empty<TableFieldDispatch>(), Empty<TableEvent>(), Empty<TableFieldEvent>());
        var page = new PageDispatchIndex(runPage, Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(),
            Empty<DeclarationNameDispatchKey>(), Empty<DeclarationNameDispatchKey>(), Empty<DeclarationNameDispatchKey>(),
            Empty<DeclarationNameDispatchKey>(), Empty<PageEvent>(), Empty<PageFieldEvent>());
        var report = new ReportDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<DeclarationNameDispatchKey>());
        var xmlPort = new XmlPortDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(), Empty<DeclarationIdDispatchKey>());
        var query = new QueryDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>());
        return new DispatchIndex(Empty<int>(), table, page, report, xmlPort, query, new CodeunitDispatchIndex(Empty<int>()));
    }

    [Fact]
    public void ObjectLevelLookupFollowsTheLabelToItsMap()
    {
        var index = Index();
        // The lookup returns an option, and its Value is the node 7 stored for 42.
        Assert.Equal(7, index.TryFindObjectLevelNode("RunPageDispatch", 42, null).Value);
        // The label is known, but its map is empty, so the lookup returns None.
        Assert.True(index.TryFindObjectLevelNode("ClosePageDispatch", 42, null).IsNone);
        // An unknown label also returns None rather than throwing.
        Assert.True(index.TryFindObjectLevelNode("NoSuchLabel", 42, null).IsNone);
    }
}
