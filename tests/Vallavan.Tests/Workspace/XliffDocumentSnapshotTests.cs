/*
 * Checks that XliffDocumentSnapshot.verifiedSaveAsync writes translation metadata that loadAsync
 * reads back. It also checks that a save rejected for an empty module id writes nothing to an
 * empty stream and leaves a previous snapshot's bytes unchanged. Metadata builds a minimal
 * one-file XLIFF document for a given module id, so each test varies only that id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax.Xliff;
using Vallavan.Workspace;

namespace Vallavan.Tests.Workspace;

public class XliffDocumentSnapshotTests
{
    static TranslationFileMetadata Metadata(Guid moduleId)
    {
        // The object set stays empty, so the document carries only the file header fields that the
        // round trip compares.
        var objects = new SnapshotHashSet<TranslationNodeId>(FSharpOption<IEqualityComparer<TranslationNodeId>>.None);
        objects.Snapshot();
        var file = new XliffFile("Hello", new LanguageTag("en-US"), "xml", FSharpValueOption<LanguageTag>.NewValueSome(new LanguageTag("de-DE")), objects, XliffBody.Unknown);
        var document = new XliffDocument("1.2", "utf-8", ImmutableArray.Create(file));
        return new TranslationFileMetadata(FilePath.New(new[] { "Hello.de-DE.xlf" }), moduleId, FSharpResult<XliffDocument, Exception>.NewOk(document));
    }

    [Fact]
    public async Task VerifiedSaveWritesASnapshotThatLoadsBackTheSameMetadata()
    {
        var moduleId = Guid.NewGuid();
        using var stream = new MemoryStream();
        await FSharpAsync.StartAsTask(XliffDocumentSnapshot.verifiedSaveAsync(stream, Metadata(moduleId)), null, null);

        // Rewinds to the start so loadAsync reads from the first byte written, not from the end of
        // the stream.
        stream.Position = 0;
        var loaded = await FSharpAsync.StartAsTask(XliffDocumentSnapshot.loadAsync(stream), null, null);
        Assert.Equal(moduleId, loaded.ModuleId);
        var file = Assert.Single(loaded.DocumentMetadata.ResultValue.Files);
        Assert.Equal("de-DE", file.TargetLanguage.Value.Name);
    }

    [Fact]
    public async Task VerifiedSaveOfAnEmptyModuleIdFailsAndLeavesTheTargetEmpty()
    {
        using var stream = new MemoryStream();
        await Assert.ThrowsAnyAsync<Exception>(() =>
            FSharpAsync.StartAsTask(XliffDocumentSnapshot.verifiedSaveAsync(stream, Metadata(Guid.Empty)), null, null));
        // A length of 0 shows that not even partial output reached the stream before the save
        // failed.
        Assert.Equal(0, stream.Length);
    }

    [Fact]
    public async Task VerifiedSaveThatFailsLeavesTheOldSnapshotInPlace()
    {
        using var stream = new MemoryStream();
        await FSharpAsync.StartAsTask(XliffDocumentSnapshot.verifiedSaveAsync(stream, Metadata(Guid.NewGuid())), null, null);
        // Copies the bytes of the first good save so the failed save below can be compared against
        // them.
        var old = stream.ToArray();
        await Assert.ThrowsAnyAsync<Exception>(() =>
            FSharpAsync.StartAsTask(XliffDocumentSnapshot.verifiedSaveAsync(stream, Metadata(Guid.Empty)), null, null));
        // Byte-for-byte equality means the failed save neither truncated, overwrote nor appended
        // to the earlier snapshot.
        Assert.Equal(old, stream.ToArray());
    }
}
