/*
 * Turns a module's package cache path setting into mappings from the module directory to physical
 * or virtual package cache locations. CreateMappings checks a context folder for an app manifest,
 * then a navx manifest, and on a match hands the folder to createPathSpecificMappings. Otherwise
 * it lists directories under the context and recurses into each. createPathSpecificMappings sorts
 * each wanted path: rooted paths map physically as given, relative paths that leave the module are
 * resolved through the workspace to a physical path, and paths inside the module stay virtual.
 * Trace sources, the default setting and the manifest file names all come from shared package
 * cache defaults.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

[RequireQualifiedAccess]
public static partial class PackageCachePathResolvers
{
    /// <summary>
    /// Lazily yields one mapping per entry of the setting's Result, in order, each carrying the
    /// whole resolution so callers can tell which setting produced it; ResolveSetting does not run
    /// until the sequence is enumerated.
    /// </summary>
    internal static IEnumerable<PackageCachePathMapping> createPathSpecificMappings(
        IPackageCachePathSettingResolver settingResolver,
        IFileProvider workspace,
        FilePath modulePath)
    {
        using var span = mapperTrace.Verbose("CreatePathSpecificMappings");

        span.WithTag("module.directory", modulePath.Name);

        var resolvedPackageCachePathsSetting = settingResolver.ResolveSetting(modulePath);

        foreach (var wantedPackagePath in resolvedPackageCachePathsSetting.Result)
        {
            // Rooted paths skip the inside/outside check, so an absolute folder is mapped
            // physically exactly as written.
            if (Path.IsPathRooted(wantedPackagePath))
            {
                var mappedPhysicalFilePath = FilePath.New([wantedPackagePath]);

                yield return new(
                    modulePath,
                    ContextualFilePath.NewPhysical(mappedPhysicalFilePath),
                    resolvedPackageCachePathsSetting);
            }
            else if (IsOutsideModule(workspace, modulePath, wantedPackagePath))
            {
                // Resolves the module directory through the workspace and combines the relative
                // entry onto its real path; if either step yields nothing, a placeholder directory
                // under the module path is used so a mapping is still produced.
                var mappedPhysicalFilePath = workspace.TryGet(
                    FileName.NewDirectory(modulePath))
                    ?.Value.Path.TryCombine(wantedPackagePath)?.Value
                    ?? modulePath.Combine([
                        $"unresolved-al-packages-path-{Guid.Empty.ToString(
                            null,
                            System.Globalization.CultureInfo.InvariantCulture)}"]);

                yield return new(
                    modulePath,
                    ContextualFilePath.NewPhysical(mappedPhysicalFilePath),
                    resolvedPackageCachePathsSetting);
            }
            else
            {
                // Only paths that land on the module directory or below it reach here, so they
                // stay virtual, combined onto the module path.
                var mappedVirtualFilePath = modulePath.Combine([wantedPackagePath]);

                yield return new(
                    modulePath,
                    ContextualFilePath.NewVirtual(mappedVirtualFilePath),
                    resolvedPackageCachePathsSetting);
            }
        }
    }

    /// <summary>
    /// True when the relative path cannot be combined onto the module path, or when the result is
    /// neither the module directory nor a descendant under the workspace's name comparison; a
    /// result in a sibling folder counts as outside, a subfolder does not.
    /// </summary>
    internal static bool IsOutsideModule(
        IFileProvider workspace,
        FilePath modulePath,
        string resolvedPackageCachePath) =>
        !(modulePath
            .TryCombine(resolvedPackageCachePath) is { Value: var resolvedFilePath }
        && (modulePath.HasName(resolvedFilePath, workspace.Comparison)
            || modulePath.IsAncestorOf(resolvedFilePath, workspace.Comparison)));

    /// <summary>
    /// Creates path mappings relevant to a specific module
    /// </summary>
    internal static IEnumerable<PackageCachePathMapping> CreateMappings(
        IPackageCachePathSettingResolver settingResolver,
        IFileProvider workspace,
        ModuleFormats acceptedModuleFormats,
        FilePath context)
    {
        using var span = mapperTrace.Info("CreateMappings");

        span.WithTag("module.acceprtedformats", acceptedModuleFormats);

        var appJsonPath = context.Combine(ModuleFileName.Path);
        var navxManifestPath = context.Combine(NavxManifestFileName.Path);

        // Cases are tried in order, so a folder with both manifests is handled once as an app
        // manifest, and a matched folder is not searched further down.
        switch (acceptedModuleFormats)
        {
            case var _ when acceptedModuleFormats.HasFlag(ModuleFormats.AppJson)
                && workspace.Exists(FileName.NewFile(appJsonPath)):
                {
                    span.WithEvent("HasAppJson");

                    foreach (var mapping in createPathSpecificMappings(
                        settingResolver,
                        workspace,
                        context))
                    {
                        yield return mapping;
                    }

                    break;
                }
            case var _ when acceptedModuleFormats.HasFlag(ModuleFormats.NavxManifestXml)
                && workspace.Exists(FileName.NewFile(navxManifestPath)):
                {
                    span.WithEvent("HasNavxManifestXml");

                    foreach (var mapping in createPathSpecificMappings(
                        settingResolver,
                        workspace,
                        context))
                    {
                        yield return mapping;
                    }

                    break;
                }
            default:
                {
                    // For robust resolution of differing paths in a mapping file
                    // we recursively search downwards from the given context folder.
                    span.WithEvent("Fallback");

                    // Keeps only directory entries from the workspace listing at the given
                    // recursion depth and re-enters CreateMappings for each, so any folder holding
                    // an accepted manifest contributes its mappings.
                    foreach (var sourceRelevantPath in System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(workspace.List(
                            context,
                            PathRecursionDepth.NewDownTo(0)), entry => entry.IsDirectory), entry => entry.Path))
                    {
                        foreach (var mapping in CreateMappings(
                            settingResolver,
                            workspace,
                            acceptedModuleFormats,
                            sourceRelevantPath))
                        {
                            yield return mapping;
                        }
                    }

                    break;
                }
        }
    }

    internal static ATrace trace => PackageCacheAsync.PackageCachePathDefaults.ResolverTrace;

    internal static ATrace mapperTrace => PackageCacheAsync.PackageCachePathDefaults.MapperTrace;

    internal static PackagePathSettingResolution settingResolution => PackageCacheAsync.PackageCachePathDefaults.DefaultPackagePathSetting;

    /// <summary>
    /// File whose presence marks a folder as an app-manifest module in CreateMappings.
    /// </summary>
    internal static FileName ModuleFileName => PackageCacheAsync.PackageCachePathDefaults.AppManifestFileName;

    /// <summary>
    /// File whose presence marks a folder as a navx-manifest module when no app manifest matched
    /// first.
    /// </summary>
    internal static FileName NavxManifestFileName => PackageCacheAsync.PackageCachePathDefaults.NavxManifestFileName;
}
