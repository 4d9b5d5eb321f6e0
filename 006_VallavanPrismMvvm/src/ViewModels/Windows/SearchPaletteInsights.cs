/*
 * Holds observable state for one key: fields marked ObservableProperty get generated properties
 * that raise change notifications, while Key, ChecksUsages, IsRequested and CycleAction notify
 * nothing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Input;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public sealed partial class SearchPaletteInsights(object key) : ObservableObject
{
    [ObservableProperty] SearchPaletteUsage? usage;

    [ObservableProperty] string? usageToolTip;

    public object Key { get; } = key;

    public bool ChecksUsages { get; init; }

    public bool IsRequested { get; set; }

    /// <summary>
    /// Starts as an empty list, so bindings never see null before items are assigned.
    /// </summary>
    [ObservableProperty] IReadOnlyList<SearchPaletteInsight> items = [];

    [ObservableProperty] bool? reachesItself;

    [ObservableProperty] string? cycle;

    [ObservableProperty] bool callsItself;

    [ObservableProperty] ICommand? cycleCommand;

    public string? CycleAction { get; set; }

    [ObservableProperty] bool fadeIn;
}
