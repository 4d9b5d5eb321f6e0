/*
 * Filter bar visibility and ratio, with change notification through INotifyPropertyChanged.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

using System.ComponentModel;

public interface IFilterBarDataProvider : INotifyPropertyChanged
{
    bool ShowFilterBar { get; }

    double FilterBarRatio { get; }
}
