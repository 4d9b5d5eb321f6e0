using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A source file (or a slice of one) handed to a parser: its stamp, its text, the offset of the
/// text within the file, the symbol the slice holds (if it is one object) and the owning module.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SourceFileInfo
{
    internal readonly FileStamp fileNameAndExtension;
    internal readonly Source fileContent;
    internal readonly int offset;
    internal readonly FSharpValueOption<SymbolRef> symbol;
    internal readonly Guid moduleId;

    public SourceFileInfo(FileStamp fileStamp, Source source, int offset, FSharpValueOption<SymbolRef> symbol, Guid moduleId)
    {
        fileNameAndExtension = fileStamp;
        fileContent = source;
        this.offset = offset;
        this.symbol = symbol;
        this.moduleId = moduleId;
    }

    public FileStamp FileStamp => fileNameAndExtension;

    public Source Source => fileContent;

    internal Source textSource => fileContent;
    internal Source source => fileContent;
    internal FileStamp stamp => fileNameAndExtension;

    /// <summary>Where the text starts in the file (0 for a whole file).</summary>
    public int Offset => offset;

    public FSharpValueOption<SymbolRef> Symbol => symbol;

    public Guid ModuleId => moduleId;

    internal Guid owningModuleId => moduleId;

    /// <summary>The document version the parser records: files read from disk have no editor version, so 0.</summary>
    public int Version => 0;
}
