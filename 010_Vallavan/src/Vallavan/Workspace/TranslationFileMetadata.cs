using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Workspace;

/// <summary>
/// A translation (XLIFF) file of a module: its path, the module's id, and the document's header
/// (version, encoding, files) or the error that reading it gave.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TranslationFileMetadata
{
    public TranslationFileMetadata(FilePath file, Guid moduleId, FSharpResult<XliffDocument, Exception> documentMetadata)
    {
        File = file;
        ModuleId = moduleId;
        DocumentMetadata = documentMetadata;
    }

    public FilePath File { get; }

    public Guid ModuleId { get; }

    public FilePath TranslationFile => File;

    public Guid OwnerModuleId => ModuleId;

    public FSharpResult<XliffDocument, Exception> DocumentMetadata { get; }
}
