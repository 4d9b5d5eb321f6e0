using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class PackageCachePathResolvers
{
    /// <summary>
    /// The package folders of the workspace's modules under the resolved settings. A folder inside
    /// the workspace is used where it is; a folder outside it (a rooted setting) is mounted under
    /// the module as "physical-al-packages-N", and those mounts make the augmentation's provider.
    /// Modules found from the root are resolved at once; any other module when first asked.
    /// </summary>
    public static WorkspaceAugmentation CreateWorkspaceAugmentation(
        IPackageCachePathSettingResolver settingResolver,
        IFileProvider workspace,
        ModuleFormats acceptedModuleFormats,
        Synchronicity loading,
        ILogger logger)
    {
        using var span = trace.Info("CreateWorkspaceAugmentation");
        var mounts = new CompositeFileProvider(FileNameFilter.Accept, workspace.Address);
        var mountCount = 0;
        var resolved = new Dictionary<FilePath, FSharpList<PackageCachePathResolution>>(FilePathEqualityComparer.New(workspace.Comparison));

        PackageCachePathResolution toResolution(PackageCachePathMapping mapping)
        {
            if (mapping.Path.IsVirtual)
                return new(mapping.ModulePath, mapping.Path.Item, mapping.ResolvedSetting);
            var physicalPath = mapping.Path.Item;
            var mountPath = mapping.ModulePath.Combine([$"physical-al-packages-{mountCount++}"]);
            var folder = Typex_WorkspaceDefintion.CreateFolderProvider(
                new WorkspaceFolder(null, ".", physicalPath), false, FileNameFilter.Accept,
                AccessControlToken.ReadAccessTo(physicalPath.Name), loading, logger);
            // A folder that cannot be read is not mounted, so discovery reports it as missing.
            if (folder != null)
                mounts.AddProvider(folder.Value, mountPath);
            else
                logger.Warning("Package cache folder {Path} cannot be read", physicalPath.Name);
            return new(mapping.ModulePath, mountPath, mapping.ResolvedSetting);
        }

        void add(FilePath modulePath, IEnumerable<PackageCachePathMapping> mappings)
        {
            var list = new List<PackageCachePathResolution>();
            foreach (var mapping in mappings)
                list.Add(toResolution(mapping));
            resolved[modulePath] = ListModule.OfSeq(list);
        }

        foreach (var group in System.Linq.Enumerable.GroupBy(
                     CreateMappings(settingResolver, workspace, acceptedModuleFormats, FilePath.Empty),
                     mapping => mapping.ModulePath, FilePathEqualityComparer.New(workspace.Comparison)))
            add(group.Key, group);

        var fileProvider = mountCount > 0 ? FSharpOption<IFileProvider>.Some(mounts) : null;
        var gate = new object();
        var resolver = FuncConvert.FromFunc((FilePath modulePath) =>
        {
            lock (gate)
            {
                if (!resolved.ContainsKey(modulePath))
                    add(modulePath, createPathSpecificMappings(settingResolver, workspace, modulePath));
                return resolved[modulePath];
            }
        });
        span.WithTag("augmentation.mounts", mountCount);
        return new WorkspaceAugmentation(fileProvider, resolver);
    }
}
