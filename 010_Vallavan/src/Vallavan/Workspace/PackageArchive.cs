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
    internal readonly ReadyToRunManifest cxd;
    internal readonly ZipArchiveEntry _cxe;

    public ReadyToRunArchiveEntry(ReadyToRunManifest manifest, ZipArchiveEntry entry)
    {
        this.cxd = manifest;
        this._cxe = entry;
    }

    public ReadyToRunManifest manifest => cxd;

    /// <summary>The entry that holds the embedded app.</summary>
    public ZipArchiveEntry cxe => _cxe;
}

/// <summary>
/// What an opened ready-to-run package keeps open besides its inner archive: the outer archive
/// (cxg), the stream of the embedded app (cxh) and the entry it came from.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReadyToRunArchiveContext
{
    internal readonly ZipArchive _cxg;
    internal readonly Stream _cxh;
    internal readonly ZipArchiveEntry cxi;

    public ReadyToRunArchiveContext(ZipArchive outerArchive, Stream embeddedStream, ZipArchiveEntry embeddedEntry)
    {
        this._cxg = outerArchive;
        this._cxh = embeddedStream;
        this.cxi = embeddedEntry;
    }

    public ZipArchive cxg => _cxg;
    public Stream cxh => _cxh;
}
