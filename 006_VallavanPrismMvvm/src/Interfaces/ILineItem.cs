/*
 * Line count, selected line index and the selected line's offset as a double.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

public interface ILineItem
{
    double SelectedLineOffset { get; }
    int LineCount { get; }
    int SelectedLine { get; }
}
