/*
 * Checks that RegressionTargets.parse normalises the spellings of flow targets and rejects a newer
 * schema. A document without schemaVersion or objects still parses, giving version 1 and an empty
 * object list.
 */
using Vallavan.Services.Dump.Canonical;

namespace Vallavan.Tests.Dump;

public sealed class RegressionTargetsTests
{
    [Fact]
    public void Parse_reads_flows_in_the_dump_spellings_and_refuses_a_newer_schema()
    {
        // The module id comes with surrounding spaces and in upper case, and the kind comes with
        // spaces. The assertions below expect both trimmed, and the id in lower case.
        var doc = RegressionTargets.parse("""
            {"flows":[{"object":{"moduleId":" 6A21E9C4-1B7B-4A3E-9D43-2D1E0F5B7C10 ","objectKind":" Codeunit ","objectName":"\"Sales-Post\""},"direction":"forward","maxDepth":3}]}
            """);

        Assert.Equal(1, doc.SchemaVersion);
        Assert.Empty(doc.Objects);
        var flow = Assert.Single(doc.Flows);
        Assert.Equal("6a21e9c4-1b7b-4a3e-9d43-2d1e0f5b7c10", flow.Object.ModuleId);
        Assert.Equal("Codeunit", flow.Object.ObjectKind);
        Assert.Equal(("forward", 3), (flow.Direction, flow.MaxDepth));

        // A schemaVersion above the supported 1 throws InvalidDataException, whose message names
        // both versions.
        var newer = Assert.Throws<InvalidDataException>(() => RegressionTargets.parse("""{"schemaVersion":2}"""));
        Assert.Contains("schemaVersion 2 is newer than supported (1)", newer.Message);
    }
}
