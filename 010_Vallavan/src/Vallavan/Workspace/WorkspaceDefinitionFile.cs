using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A parsed workspace file: the stamp of the file read and the definition it holds, or the error
/// that kept it from being read.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceDefinitionFile
{
    internal readonly FileStamp filestamp;
    internal readonly FSharpResult<WorkspaceDefinition, Exception> result;

    public WorkspaceDefinitionFile(FileStamp filestamp, FSharpResult<WorkspaceDefinition, Exception> result)
    {
        this.filestamp = filestamp;
        this.result = result;
    }

    public FileStamp Filestamp => filestamp;

    public FSharpResult<WorkspaceDefinition, Exception> Result => result;
}
