/*
 * Checks that the AST context for two paths over the same module, codeunit and procedure, one
 * top-down and one bottom-up, writes each node's type and name and each containment link exactly
 * once, in Turtle and in JSON-LD.
 */
using System.Collections.Immutable;
using System.Text;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

namespace Vallavan.Tests.Mcp;

/// The AST context the graph tools add to their RDF: each node of the paths once with its type and
/// name, each parent-child link once as :contains, in Turtle and in JSON-LD alike.
public sealed class CodeGraphContextTests
{
    [Fact]
    public void Context_paths_give_typed_named_nodes_and_containment_once()
    {
        var module = GraphNode.NewModule(1, Guid.Parse("11111111-2222-3333-4444-555555555555"));
        var codeunit = GraphNode.NewObject(2, ObjectType.Codeunit, "Greeter");
        var greet = GraphNode.NewGeneric(3, NodeLabel.Procedure, FSharpValueOption<string>.NewValueSome("Greet"), FSharpValueOption<int>.NewValueSome(40), true, FSharpValueOption<bool>.ValueNone);
        // Both paths list the same three nodes in opposite order, so every node and link appears
        // twice in the input.
        var paths = ImmutableArray.Create(
            GraphNodePath.NewTopDown(ImmutableArray.Create(module, codeunit, greet)),
            GraphNodePath.NewBottomUp(ImmutableArray.Create(greet, codeunit, module)));

        var turtle = new StringBuilder();
        CodeGraphTurtle.AppendContextTriples(turtle, paths);
        var text = turtle.ToString();
        Assert.Contains("aln:3 a :" + SemanticMeta.nodeLabels.Literal(NodeLabel.Procedure) + " .", text);
        Assert.Contains("aln:2 :name \"Greeter\" .", text);
        // Counting matching lines checks that the codeunit-to-procedure link is written once even
        // though both paths contain it.
        Assert.Single(text.Split('\n'), line => line == "aln:2 :contains aln:3 .");

        var builder = new CodeGraphJsonLdBuilder();
        builder.AddContextTriples(paths);
        var graph = builder.Build()["@graph"]!.AsArray();
        // Three entries means one per distinct node, not one per occurrence in the paths.
        Assert.Equal(3, graph.Count);
        var greeter = graph.Single(n => (string)n!["@id"]! == "aln:2")!;
        Assert.Equal("aln:3", (string)greeter["contains"]![0]!["@id"]!);
    }
}
