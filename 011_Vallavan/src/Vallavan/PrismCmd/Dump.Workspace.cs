using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd
{
    public static partial class Dump
    {
        /// <summary>
        /// A folder is loaded as a directory workspace; anything else as a workspace file, read
        /// with relaxed strictness as play does. The path is made absolute first.
        /// </summary>
        internal static WorkspaceSourceRef resolveSourceRef(string workspace)
        {
            string full = Path.GetFullPath(workspace);
            FilePath path = FilePath.New(new string[] { full });
            return Directory.Exists(full)
                ? WorkspaceSourceRef.NewDirectory(path)
                : WorkspaceSourceRef.NewWorkspaceFile(path, Strictness.Relaxed);
        }

        internal static ValueTask disposeIndexAsync(Report.LoadedSymbolIndex resource, Unit unitVar0) =>
            ((System.IAsyncDisposable)resource).DisposeAsync();
    }
}
