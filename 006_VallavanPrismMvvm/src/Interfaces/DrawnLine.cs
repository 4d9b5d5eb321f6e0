namespace Vallavan.Prism.Mvvm.Interfaces;

/// <summary>
/// One line that an <see cref="IDrawnLines"/> element draws: the item, its index in the list, and its
/// top and height relative to the viewport.
/// </summary>
public sealed record DrawnLine(object Item, int Index, double Top, double Height);
