using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Tests.Index;

public class WorkspaceStartupTests
{
    [Fact]
    public async Task AdaptiveStartupOfAFolderWithAManifestIndexesItsObject()
    {
        string root = Directory.CreateTempSubdirectory("adaptive-").FullName;
        try
        {
            File.WriteAllText(Path.Combine(root, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(root, "Hello.al"), "codeunit 50100 Hello { }");
            var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;

            // As the report command calls it, but without a package cache and for the workspace only.
            WorkspaceStartupContext context = await FSharpAsync.StartAsTask(
                WorkspaceStartup.CreateAdaptiveAsync(source, null, Serilog.Core.Logger.None, null, null, null,
                    FSharpOption<PackageResolutionDepth>.Some(PackageResolutionDepth.WorkspaceOnly), null, null, null), null, null);
            await using var _ = context;
            await FSharpAsync.StartAsTask(context.StartAsync(), null, null);
            ResetRef<WorkspaceSymbolIndex> index = await context.Completion.WaitAsync(TimeSpan.FromSeconds(30));

            Assert.Equal("Hello", index.Value.Object(Assert.Single(index.Value.ObjectSymbols)).Name);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}

public class TempWorkspaceSymbolIndexTests
{
    [Fact]
    public async Task DefaultIndexWithATemporaryPackageCacheFindsTheObject()
    {
        string root = Directory.CreateTempSubdirectory("tempindex-").FullName;
        try
        {
            File.WriteAllText(Path.Combine(root, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(root, "Hello.al"), "codeunit 50100 Hello { }");
            var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;

            TempWorkspaceSymbolIndex index = await FSharpAsync.StartAsTask(
                TempWorkspaceSymbolIndex.CreateDefaultAsync(source, Serilog.Core.Logger.None, null, null), null, null);
            await using var _ = index;

            var reference = System.Linq.Enumerable.Single(index.WorkspaceIndex.ObjectReferences);
            var found = await FSharpAsync.StartAsTask(index.FindObjectReferenceAsync(reference.Object), null, null);
            Assert.Equal("Hello", found.Item2.Name);
            Assert.Equal("Hello", index.WorkspaceIndex.Object(found.Item1).Name);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
