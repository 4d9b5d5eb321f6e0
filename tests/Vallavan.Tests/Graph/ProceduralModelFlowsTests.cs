using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Procedural;
using Vallavan.License;

namespace Vallavan.Tests.Graph;

/// <summary>
/// A procedural model of a page action calling a codeunit procedure that modifies a table, beside
/// a second callee; 013's flow search walks it forward and backward, and a limit cuts it short.
/// </summary>
public sealed class ProceduralModelFlowsTests
{
    // 0 page action -> 1 codeunit procedure -> 2 table modification; 0 -> 3 other procedure
    static ProceduralModel Model()
    {
        var outbound = new[] { new[] { 1, 3 }, new[] { 2 }, new int[0], new int[0] };
        var inbound = new[] { new int[0], new[] { 0 }, new[] { 1 }, new[] { 0 } };
        var nodes = Enumerable.Range(0, 4).Select(i => new ProceduralNode(
            ProceduralNodeLabel.Procedure, ImmutableArray<ProceduralNodeProperty>.Empty, null,
            ImmutableArray.Create(inbound[i]), ImmutableArray.Create(outbound[i])));
        return new ProceduralModel(ImmutableArray.CreateRange(nodes), null);
    }

    static GraphSearchStep Step(int from, int to, int depth) => GraphSearchStep.NewTraversal(from, to, depth);

    [Fact]
    public void FindProceduralGraphWalksFlowsAndReportsTheFrontierAtTheLimit()
    {
        var model = Model();

        Assert.Equal(new[] { Step(0, 1, 1), Step(0, 3, 1), Step(1, 2, 2) },
            ProceduralModelFlows.findProceduralGraph(model, 0, FlowDirection.Out, null, null).ToArray());

        // Backwards from the table modification the steps still read caller -> callee.
        Assert.Equal(new[] { Step(1, 2, 1), Step(0, 1, 2) },
            ProceduralModelFlows.findProceduralGraph(model, 2, FlowDirection.In, null, null).ToArray());

        // One step allowed: the page action's second callee is cut off and reported once as frontier,
        // as is the queued codeunit procedure that was never expanded.
        Assert.Equal(new[] { Step(0, 1, 1), GraphSearchStep.NewFrontierNode(0, 1), GraphSearchStep.NewFrontierNode(1, 1) },
            ProceduralModelFlows.findProceduralGraph(model, 0, FlowDirection.Out, FSharpOption<int>.Some(1), null).ToArray());
    }
}
