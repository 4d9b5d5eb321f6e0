/*
 * A recent-path segment with a required Alias and AliasedPath, both fixed at object
 * initialization.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Recent;

public sealed class AliasedRecentPathSegmentViewModel : AbstractRecentPathSegmentViewModel
{
    public required string Alias { get; init; }
    
    public required string AliasedPath { get; init; }
}
