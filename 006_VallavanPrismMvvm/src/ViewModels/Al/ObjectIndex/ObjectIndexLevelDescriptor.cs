/*
 * Pairs an object index level with the sort used for it; both must be set when the record is
 * created.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public sealed record ObjectIndexLevelDescriptor
{
    public required ObjectIndexLevel Level { get; init; }
    public required ObjectIndexSortDescriptor Sort { get; init; }
}
