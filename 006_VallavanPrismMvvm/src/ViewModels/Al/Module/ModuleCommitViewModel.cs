/*
 * Pairs a repository link with a commit identifier; both are required and immutable.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;
#pragma warning disable CS9216

public sealed class ModuleCommitViewModel : ViewModel
{
    public required Uri RepositoryUrl { get; init; }
    public required string Commit        { get;           init; }
}
