using Microsoft.FSharp.Control;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class WorkspaceDefinitionParser
{
    /// <summary>The workspace file read and parsed at once (see ParseWorkspaceDefinitionFileAsync).</summary>
    public static WorkspaceDefinitionFile ParseWorkspaceDefinitionFile(FilePath physicalPath) =>
        FSharpAsync.RunSynchronously(ParseWorkspaceDefinitionFileAsync(physicalPath), null, null);
}
