using System;
using System.IO;
using System.IO.Compression;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// An opened package: the zip archive that holds its manifest and symbols, and, for a
/// ready-to-run package whose app sits inside an outer archive, the outer archive and stream that
/// must stay open while the inner one is read.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PackageArchive
{
    internal readonly ZipArchive _archive;
    internal readonly FSharpOption<ReadyToRunArchiveContext> _readyToRunContext;

    public PackageArchive(ZipArchive archive, FSharpOption<ReadyToRunArchiveContext> readyToRunContext)
    {
        this._archive = archive;
        this._readyToRunContext = readyToRunContext;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ZipArchive archive => _archive;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<ReadyToRunArchiveContext> readyToRunContext => _readyToRunContext;
}

/// <summary>
/// The content of readytorunappmanifest.json: the name of the archive entry that holds the app.
/// Read with the serializer's default (case-sensitive) options.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReadyToRunManifest
{
    public string EntryName { get; set; }
}

/// <summary>
/// A ready-to-run manifest found in an archive, with the entry it names.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReadyToRunArchiveEntry
{
    internal readonly ReadyToRunManifest readyToRunManifest;
    internal readonly ZipArchiveEntry _embeddedEntry;

    public ReadyToRunArchiveEntry(ReadyToRunManifest manifest, ZipArchiveEntry entry)
    {
        this.readyToRunManifest = manifest;
        this._embeddedEntry = entry;
    }

    public ReadyToRunManifest manifest => readyToRunManifest;

    /// <summary>The entry that holds the embedded app.</summary>
    public ZipArchiveEntry EmbeddedEntry => _embeddedEntry;
}

/// <summary>
/// What an opened ready-to-run package keeps open besides its inner archive: the outer archive
/// (OuterArchive), the stream of the embedded app (EmbeddedStream) and the entry it came from.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReadyToRunArchiveContext
{
    internal readonly ZipArchive _outerArchive;
    internal readonly Stream _embeddedStream;
    internal readonly ZipArchiveEntry embeddedEntry;

    public ReadyToRunArchiveContext(ZipArchive outerArchive, Stream embeddedStream, ZipArchiveEntry embeddedEntry)
    {
        this._outerArchive = outerArchive;
        this._embeddedStream = embeddedStream;
        this.embeddedEntry = embeddedEntry;
    }

    public ZipArchive OuterArchive => _outerArchive;
    public Stream EmbeddedStream => _embeddedStream;
}
