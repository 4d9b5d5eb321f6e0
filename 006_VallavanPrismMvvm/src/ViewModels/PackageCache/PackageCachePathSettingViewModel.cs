/*
 * Shows one resolved package cache path, with its physical and relative forms and resolution kind,
 * and offers a command that reveals the physical path in the file explorer.
 */
using CommunityToolkit.Mvvm.Input;
using Vallavan.Basis;
using String = System.String;
using Vallavan.Workspace;
using System;

namespace Vallavan.Prism.Mvvm.ViewModels.PackageCache;

public sealed partial
class PackageCachePathSettingViewModel : ViewModel
{
    public required String PhysicalPath { get; init; }
    public required String RelativePath { get; init; }

    public required PackagePathSettingResolutionKind Kind { get; init; }

    [RelayCommand]
    public void RevealInExplorer() => Shell.revealInFileExplorer(PhysicalPath);
}
