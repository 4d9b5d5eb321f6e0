/*
 * Immutable label and value pair for one line of a filter summary.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public sealed record FilterSummaryLine (string Label, string Value);
