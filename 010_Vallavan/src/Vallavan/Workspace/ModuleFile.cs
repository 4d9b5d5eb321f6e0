using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A module's manifest file (app.json or NavxManifest.xml): its stamp, its format, the module it
/// describes (or the error that parsing it gave), and where the module's properties came from.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ModuleFile
{
    internal readonly FileStamp fileStamp;
    internal readonly ModuleFileType fileType;
    internal readonly FSharpResult<Module, Exception> module;
    internal readonly FSharpOption<ModuleProvenance> provenance;

    public ModuleFile(FileStamp fileStamp, ModuleFileType fileType, FSharpResult<Module, Exception> module, FSharpOption<ModuleProvenance> provenance)
    {
        this.fileStamp = fileStamp;
        this.fileType = fileType;
        this.module = module;
        this.provenance = provenance;
    }

    public FileStamp Filestamp => fileStamp;

    public ModuleFileType FileType => fileType;

    public FSharpResult<Module, Exception> Module => module;

    public FSharpOption<ModuleProvenance> Provenance => provenance;
}
