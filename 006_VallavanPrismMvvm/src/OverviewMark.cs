namespace Vallavan.Prism.Mvvm;

/// <summary>A position on the overview bar: where its lines are, and what one is.</summary>
/// <param name="Fraction">Down the bar, 0 at the top and 1 at the bottom.</param>
/// <param name="Kind">Which line it is.</param>
/// <param name="Index">Which one within its kind.</param>
public readonly record struct OverviewMark(double Fraction, OverviewMarkKind Kind, int Index);
