using System.IO;
using Vallavan.FileSystem;

namespace Vallavan.Workspace.Recorder;

public static partial class WorkspacePlayer
{
    /// The recorded path placed under the directory: an absolute path keeps its segments (its
    /// drive as the first), so recordings from any machine unpack side by side.
    public static string CombinePath(string directory, string recordedPath) =>
        Path.Combine(directory, PathTools.asVirtualPath(recordedPath));

    internal static string DescribePackageResolutionDepth(PackageResolutionDepth depth) =>
        depth.ToString();
}
