/*
 * A source type plus an optional path, Git repository and repository folder. Title and flags come
 * from ModuleSourceTypeExtensions, and record equality compares all four values.
 */
using Vallavan.Prism.Mvvm.ViewModels.Git;
using Vallavan.Prism.Mvvm.ViewModels.Recent;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public sealed record ModuleSourceDetailsViewModel(ModuleSourceType SourceType, RecentItemPathParts? Path = null, RepositoryViewModel? Repository = null, RecentItemPathParts? RepositoryFolder = null)
{
    /// <summary>
    /// Leaves path, repository and folder null, so HasGitStatus is false.
    /// </summary>
    public static ModuleSourceDetailsViewModel Of(ModuleSourceType sourceType) => new ModuleSourceDetailsViewModel(sourceType);

    public string Title           => SourceType.Title();
    public bool   IsPackage       => SourceType.IsPackage();
    public bool   IsTransitiveOnly => SourceType.IsTransitiveOnly();
    public bool   IsSymbolsOnly   => SourceType.IsSymbolsOnly();

    /// <summary>
    /// False for a null repository. True if the branch is ahead or behind by at least one commit,
    /// or if diff metrics exist and report a dirty tree.
    /// </summary>
    public bool HasGitStatus => Repository is { Tracking.AheadBy: > 0 } or { Tracking.BehindBy: > 0 } or
                                              { HasDiffMetrics: true, DiffMetrics.IsDirty: true };
}
