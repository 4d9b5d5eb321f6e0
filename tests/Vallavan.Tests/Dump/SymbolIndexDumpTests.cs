/*
 * Dumps every symbol index stream family of the tiny test workspace into a .dump folder, then
 * writes one manifest over them and runs Verify on the result. Each dumpAll call takes the same
 * WorkspaceContext and writes its own streams. mergeStreams combines their stream entries into the
 * single map that buildSection needs.
 */
using Vallavan.Services.Dump.Canonical;
using Vallavan.Services.Dump.Canonical.SymbolIndex;
using Vallavan.Tests.WorkspaceQuery;

namespace Vallavan.Tests.Dump;

public sealed class SymbolIndexDumpTests
{
    /// The symbol index streams of a loaded workspace, under one manifest, pass verify and hold its objects.
    [Fact]
    public async Task Symbol_index_streams_of_a_tiny_workspace_verify()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        string root = Path.Join(ws.Root, ".dump");
        var ctx = new Producer.WorkspaceContext(ws.Index, root);
        // All families must be merged into one section, because the manifest gets only one
        // symbolIndex section.
        var streams = Manifest.mergeStreams([
            IdentityStreams.dumpAll(ctx).Streams, ModuleStreams.dumpAll(ctx).Streams, NamespaceStreams.dumpAll(ctx).Streams,
            ObjectStreams.dumpAll(ctx).Streams, DeclarativeStreams.dumpAll(ctx).Streams, CompilationUnitStreams.dumpAll(ctx).Streams,
            ErrorStreams.dumpAll(ctx).Streams, TranslationStreams.dumpAll(ctx).Streams, DiscoveryStreams.dumpAll(ctx).Streams,
            AnalysisStreams.dumpAll(ctx).Streams]);
        Manifest.write(root, [Manifest.buildSection("symbolIndex", streams)]);

        var result = Verify.verify(root);
        // On failure, the message lists each failed check with its detail.
        Assert.True(result.AllOk, string.Join("\n", result.Checks.Where(c => !c.Ok).Select(c => c.Name + ": " + c.Detail)));
        // The tiny workspace yields two objects and two procedure signatures, and one of the
        // signatures is named Greet.
        Assert.Equal(2, streams["symbolIndex/identity/objects"].Count);
        Assert.Equal(2, streams["symbolIndex/declarative/procedureSignatures"].Count);
        Assert.Contains("\"Greet\"", File.ReadAllText(Path.Join(root, "symbolIndex", "declarative", "procedureSignatures.ndjson")));
    }
}
