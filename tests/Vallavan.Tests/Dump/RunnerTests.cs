using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.Dump.Canonical;
using Vallavan.Graph;
using Vallavan.Tests.WorkspaceQuery;

namespace Vallavan.Tests.Dump;

public sealed class RunnerTests
{
    /// The runner's symbol index and usages dump of a tiny workspace passes verify; a bad path gets an "invalid" row.
    [Fact]
    public async Task Runner_dumps_symbol_index_and_usages_that_verify()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        string root = Path.Join(ws.Root, ".dump");
        var request = new Runner.DumpRequest(root, Runner.DumpScope.SymbolIndex | Runner.DumpScope.Usages, Runner.InsightsScope.All,
            ["prism:codeunit/Greeter/procedure/Greet", "prism:codeunit/"]);
        var result = await FSharpAsync.StartAsTask(Runner.runAsync(ws.Index, FSharpOption<ICodeGraphService>.None, request), null, null);

        var verify = Verify.verify(root);
        Assert.True(verify.AllOk, string.Join("\n", verify.Checks.Where(c => !c.Ok).Select(c => c.Name + ": " + c.Detail)));
        string targets = File.ReadAllText(Path.Join(root, "usages", "filterTargets.ndjson"));
        Assert.Contains("\"resolved\"", targets);
        Assert.Contains("\"invalid\"", targets);
        Assert.Contains("\"usageCount\":1", File.ReadAllText(Path.Join(root, "usages", "filterParameters.ndjson")));
        Assert.Contains("\"declarationPath\":\"Run\"", File.ReadAllText(Path.Join(root, "usages", "usages.ndjson")));
    }
}
