/*
 * Exposes a realize call, a read-only list of line elements, and an optional selected line
 * element.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

using System.Collections.Generic;
using System.Windows;

public interface IAutomationLines
{
    void RealizeAutomationLines();

    IReadOnlyList<FrameworkElement> LineElements { get; }

    FrameworkElement? SelectedLineElement { get; }
}
