/*
 * Immutable records describe one search palette result row, the object that owns it, and its
 * insight badges. Computed members derive display state from Target and Gesture, so the row's
 * action availability, shortcut keys and width cap follow from those two values.
 */
using Vallavan.Prism.Mvvm.ViewModels.Al.Module;
using System.Collections.Generic;
using System.Windows.Input;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;
public sealed record SearchPaletteHit(string Name, string? Detail, object? Icon,
                                        int[]? Highlights, object? Target,
                                        string? Gesture = null) : IUnchanging
{
    /// <summary>
    /// True for object references, paths and history entries, while HasSource excludes history
    /// entries, so those get actions but no source.
    /// </summary>
    public bool HasActions
        => Target is QualifiedObjectReference or PrismPath
                  or History.HistoryItemViewModel;
    public bool HasSource
        => Target is QualifiedObjectReference or PrismPath;

    /// <summary>
    /// A gesture such as "Ctrl+Shift+P" becomes three keys; a null or empty gesture gives an empty
    /// list.
    /// </summary>
    public IReadOnlyList<string> Keys
        => Gesture is { Length: > 0 } ? Gesture.Split('+') : [];

    /// <summary>
    /// Content width is capped at 640 only when a gesture is present; otherwise it is unbounded.
    /// </summary>
    public double ContentMaxWidth
        => Gesture is { Length: > 0 } ? 640 : double.PositiveInfinity;

    public SearchPaletteInsights? Insights { get; init; }
    public string? Location { get; init; }
    public SearchPaletteOwner? Owner { get; init; }
    public ModuleSourceType? ModuleSource { get; init; }
    /// <summary>
    /// Null whenever ModuleSource is unset.
    /// </summary>
    public string? ModuleSourceTitle
        => ModuleSource?.Title();
    public string? DetailNumber { get; init; }
    public double NameWidth { get; init; }
    public string? Kind { get; init; }
    public string? ObjectName { get; init; }
    public PrismPath? ObjectPath { get; init; }
    public IReadOnlyList<ObjectPillViewModel>? Pills { get; init; }

    public bool IsBookmarked { get; init; }
    public bool IsHistoric { get; init; }
}
public sealed record SearchPaletteOwner(string Namespace, string Kind, string Number, string Name);
public sealed record SearchPaletteInsight(string Glyph, object? Rimd, string Name, int Count, string ToolTip)
{
    public ICommand? Command { get; init; }
    public string? Action { get; init; }
}
