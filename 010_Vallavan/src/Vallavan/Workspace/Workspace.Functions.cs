/*
 * Builds one file provider for a workspace from its folders. CreateWorkspaceProvider keeps the
 * distinct folders that directly contain an app.json. For each kept folder, it works out which
 * other kept folders lie beneath it, so their files are filtered out and served only by their own
 * provider. CreateFolderProvider wraps each folder in a physical provider mounted under a name, or
 * yields none when the folder is inaccessible or construction throws. The surviving providers go
 * into a composite, which is wrapped with the access token.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static class Typex_WorkspaceDefintion
{
    public static FSharpOption<IFileProvider> CreateFolderProvider(WorkspaceFolder @this, Boolean relativeByName, FileNameFilter filter, Vallavan.Basis.IAccessControlToken accessToken, Synchronicity loading, ILogger logger)
    {
        FSharpOption<IFileProvider> rtn;

        try
        {
            var options = new PhysicalFileProviderOptions(
                @this.FullPath,
                false,
                false,
                filter,
                FSharpOption<System.IO.FileStreamOptions>.Some(StreamOptions.SequentialReadOnlyFileStreamOptions(loading)),
                null,
                accessToken,
                logger
            );

            var instance = new PhysicalFileProvider(options);

            // An inaccessible folder yields none (null as FSharpOption) rather than throwing, so
            // the caller decides whether that is fatal.
            if (! Typex_IFileProvider.IsAccessible(instance))
            {
                rtn = null;
            }
            else
            {
                // The mount name is the folder's Name if set. Otherwise a rooted Path uses the
                // full path, and an empty Path or one starting with "." uses the last segment. Any
                // other Path is used with its dots replaced by "․". If FilePath.Make yields none,
                // a FilePath.FromGuid name is used instead.
                IFileProvider baseProvider = relativeByName
                    ? Typex_IFileProviderExtensions_2.MountAt(instance, FilePath.Make(
                        !String.IsNullOrWhiteSpace(@this.Name) ? @this.Name
                      : System.IO.Path.IsPathRooted(@this.Path) ? @this.FullPath.Name
                      : String.IsNullOrWhiteSpace(@this.Path) ? @this.FullPath.LastName.ToString()
                      : PathSyntax.PathSegments(@this.Path)[0] == "." ? @this.FullPath.LastName.ToString()
                      : @this.Path.Replace(".", "․")
                    ) is { } folderPath ? folderPath.Value : Vallavan.FileSystem.FilePath.FromGuid)
                    : instance;
                rtn = FSharpOption<IFileProvider>.Some(baseProvider);
            }
        }
        catch (Exception e)
        {
            // fall out of try catch
            rtn = null;
        }

        return rtn;
    }

    public static IFileProvider CreateWorkspaceProvider(WorkspaceDefinition @this, Strictness strictness, Vallavan.Basis.IAccessControlToken accessToken, Synchronicity loading, ILogger logger)
    {
        // The same case-insensitive comparison drives both nesting detection and the exclusion
        // filter, so they agree on which paths overlap.
        var comparison = PathComparison.CaseInsensitive;
        var distinctFolders = ListModule.Filter(
            FuncConvert.FromFunc<WorkspaceFolder, bool>(folder =>
            {
                // Only folders with app.json at their top level are kept; anything else is logged
                // and dropped.
                var projectFile = folder.FullPath.TryCombine("app.json");
                if (projectFile is not null && System.IO.File.Exists(projectFile.Value.Name)) return true;
                logger.Warning("Workspace folder {FolderPath} has no direct app.json and is not an AL project — ignoring.", folder.FullPath.Name);
                return false;
            }),
            ListModule.Distinct(@this.Folders));

        var fileProviders = distinctFolders
            .Select(folder =>
            {
                // Each nested folder becomes an exclusion relative to this folder by cutting off
                // the parent path plus one separator: parent C:\ws and other C:\ws\sub give "sub".
                var exclusions = ListModule.Choose(
                    FuncConvert.FromFunc<WorkspaceFolder, FSharpOption<FilePath>>(other => folder.FullPath.IsAncestorOf(other.FullPath, comparison)
                        ? FilePath.Make(other.FullPath.Name[(folder.FullPath.Name.Length + 1)..])
                        : null
                    ),
                    distinctFolders);

                // With no nested folders the filter accepts every name, avoiding a per-file check.
                var filter = exclusions.IsEmpty
                    ? FileNameFilter.Accept
                    : FileNameFilter.NewFilter(FuncConvert.FromFunc<FileName, bool>(fn => !IsExcludedPath(comparison, fn, exclusions)));

                return CreateFolderProvider(folder, true, filter, accessToken, loading, logger);
            })
            .ToArray()
            ;

        // Under Strict, any folder whose provider failed aborts the whole build; otherwise failed
        // folders are silently left out.
        if (strictness.Equals(Strictness.Strict))
        {
            // 'Strict' — all folders must be GOOD
            bool isFailProviders;
            int i;
            // The loop stops at the first failed provider.
            for (i = 0, isFailProviders = false; !isFailProviders && i < fileProviders.Length; i++)
            {
                isFailProviders = fileProviders[i] is null;
            }
            if (isFailProviders)
            {
                throw new Exception("One or more providers could not be created");
            }
        }

        var providers   = fileProviders.Where(p => p is not null).Select(p => p.Value).ToList();
        var rtnProvider = new CompositeFileProvider(FileNameFilter.Accept, @this.WorkspaceFile.FileUri);
        foreach (var provider in providers) rtnProvider.AddProvider(provider);
        return new AccessControlFileProvider(rtnProvider, accessToken);
    }

    internal static Boolean IsExcludedPath(PathComparison comparison, FileName fn, FSharpList<FilePath> list)
    {
        foreach (var ele in list)
        {
            // A file is excluded when its path equals an exclusion or lies anywhere beneath one.
            if (ele.HasName(fn.Path, comparison) || ele.IsAncestorOf(fn.Path, comparison)) return true;
        }
        return false;
    }
}
