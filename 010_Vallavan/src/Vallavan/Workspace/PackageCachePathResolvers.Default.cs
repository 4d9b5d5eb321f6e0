using Microsoft.FSharp.Collections;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class PackageCachePathResolvers
{
    /// <summary>
    /// The default resolution: the module's own .alpackages folder, named by the default setting.
    /// </summary>
    public static FSharpList<PackageCachePathResolution> Default(FilePath modulePath) =>
        FSharpList<PackageCachePathResolution>.Cons(
            new PackageCachePathResolution(modulePath, modulePath.Combine(settingResolution.Result.Head), settingResolution),
            FSharpList<PackageCachePathResolution>.Empty);
}
