using System;
using Microsoft.FSharp.Core;

/// <summary>
/// The anonymous record of translation scan settings, in the global namespace where its users name
/// it: the index file mode, the LZ4 stream mode, whether translations are loaded, the lazily made
/// recyclable memory stream manager and the save kind.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
internal sealed class ScanOptions<TIndexFileMode, TLZ4StreamMode, TLoadTranslations, TRecyclableMemoryStreamManager, TSaveKind>
{
    public ScanOptions(TIndexFileMode indexFileMode, TLZ4StreamMode lz4StreamMode, TLoadTranslations loadTranslations, TRecyclableMemoryStreamManager recyclableMemoryStreamManager, TSaveKind saveKind)
    {
        IndexFileMode = indexFileMode;
        LZ4StreamMode = lz4StreamMode;
        LoadTranslations = loadTranslations;
        RecyclableMemoryStreamManager = recyclableMemoryStreamManager;
        SaveKind = saveKind;
    }

    public TIndexFileMode IndexFileMode { get; }
    public TLZ4StreamMode LZ4StreamMode { get; }
    public TLoadTranslations LoadTranslations { get; }
    public TRecyclableMemoryStreamManager RecyclableMemoryStreamManager { get; }
    public TSaveKind SaveKind { get; }
}
