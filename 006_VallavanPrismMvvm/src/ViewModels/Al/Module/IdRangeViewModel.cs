/*
 * An immutable pair of range bounds with a length derived from them.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;
#pragma warning disable CS9216

public sealed class IdRangeViewModel : ViewModel
{
    public required int From { get; init; }
    public required int To   { get; init; }
    /// <summary>
    /// From 50000 and To 50099 give 99, not 100; swapped bounds give the same value.
    /// </summary>
    public          int Length => Math.Abs(To - From);
}
