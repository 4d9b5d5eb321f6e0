/*
 * Base for dependency rows, such as the inbound ones. It holds a module's identity, its source,
 * resolution flags and a select command, all fixed once the object is initialized.
 */
using CommunityToolkit.Mvvm.Input;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public abstract class CommonModuleDependencyViewModel : ViewModel
{
    public required Guid         Id                          { get; init; }
    public required string       Publisher                   { get; init; }
    public required string       Name                        { get; init; }
    public          ModuleSource Source                      { get; init; }
    public required bool         IsResolved                  { get; init; }
    public required bool         IsUnresolvedWorkspaceDependency { get; init; }
    public required bool         IsUnresolvedNonWorkspaceDependency { get; init; }
    /// <summary>
    /// True when either unresolved flag is set, so one binding covers both kinds; it never reads
    /// IsResolved.
    /// </summary>
    public bool IsUnresolvedStatusDependency => IsUnresolvedWorkspaceDependency || IsUnresolvedNonWorkspaceDependency;
    
    public required IRelayCommand SelectModuleCommand { get; init; }
}
