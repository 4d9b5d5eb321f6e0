/*
 * Per-item Draws, HeightOf and Prepare checks, plus Show for a DrawnLine list; all except Draws
 * return doubles.
 */
using System.Collections.Generic;

namespace Vallavan.Prism.Mvvm.Interfaces;

public interface IDrawnLines
{
    bool Draws(object item);
    double HeightOf(object item);
    double Prepare(object item);
    double Show(IReadOnlyList<DrawnLine> lines);
}
