/*
 * Holds the user's editable grouping hierarchy for an object index as an ordered list of level
 * view models, with named presets, a lazily built preview and a save/restore snapshot format.
 * Reordering, presets and restores all rearrange the same Levels collection and then call
 * NotifyLevelsChanged, which refreshes each level's position, the preset highlights and the
 * preview. CalculateDescriptors turns the enabled levels into group and sort descriptions, and
 * ApplySettings pushes them onto a collection view only when they differ from what the view
 * already has.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Data;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public sealed partial class ObjectIndexViewSettingsViewModel : ViewModel
{
    /// <summary>
    /// Maps a property to the binding path string used when building group and sort descriptions.
    /// </summary>
    private readonly Func<ObjectIndexProperty, string> resolvePath;
    /// <summary>
    /// Kept so Reset rebuilds the same set of levels that the last InitializeDefaults call used.
    /// </summary>
    private bool includePathLevels;
    /// <summary>
    /// While set, NotifyPresets returns at once, so the many moves and enabled-state changes of a
    /// preset or restore raise a single round of notifications at the end.
    /// </summary>
    private bool applyingPreset;

    private ObjectIndexPreviewNodeViewModel preview;
    /// <summary>
    /// Starts true so the first read of Preview asks the provider for a tree.
    /// </summary>
    private bool previewIsStale = true;

    public ObjectIndexViewSettingsViewModel(Func<ObjectIndexProperty, string> resolvePath)
    {
        this.resolvePath = resolvePath;
        Levels = [];
        Presets = ObservableList.Of<ObjectIndexPresetViewModel>();
    }

    /// <summary>
    /// The order built here matters: Object is always appended last, and MoveLevelTo relies on that
    /// by never letting another level reach the final slot.
    /// </summary>
    public void InitializeDefaults(bool includePathLevels = false)
    {
        this.includePathLevels = includePathLevels;
        Levels.Clear();
        Levels.Add(new(this, ObjectIndexLevel.Module, ListSortDirection.Descending, true));
        if (includePathLevels)
        {
            Levels.Add(new(this, ObjectIndexLevel.Namespace, ListSortDirection.Ascending, false));
            Levels.Add(new(this, ObjectIndexLevel.Folder, ListSortDirection.Ascending, false));
        }

        Levels.Add(new(this, ObjectIndexLevel.Type, ListSortDirection.Ascending, true));
        Levels.Add(new(this, ObjectIndexLevel.Object, ListSortDirection.Ascending, true));
        // Only presets whose levels all exist are kept; without path levels just [Module, Type]
        // survives, so Presets.Count is 1 and HasPresets is false.
        Presets = ObservableList.Of(PresetLevels
            .Where(levels => levels.All(level => Levels.Any(l => l.GetLevel() == level)))
            .Select(levels => new ObjectIndexPresetViewModel(this, levels)));

        // Presets is replaced rather than edited, so bindings must be told the property itself
        // changed.
        OnPropertyChanged(nameof(Presets));
        OnPropertyChanged(nameof(HasPresets));
        NotifyPresets();
    }

    [RelayCommand]
    public void Reset()
    {
        InitializeDefaults(includePathLevels);
        FeatureTelemetry.Trigger2(TelemetryEventKind.ObjectIndexViewSettings);
    }

    public ObservableCollection<ObjectIndexLevelViewModel> Levels { get; }

    public ReadOnlyObservableCollection<ObjectIndexPresetViewModel> Presets { get; private set; }

    /// <summary>
    /// A single preset is hidden because there is nothing to choose between.
    /// </summary>
    public bool HasPresets => Presets.Count > 1;

    // The enabled levels that produce groups, shallowest first. The leaf level is
    // the items themselves, so it is dropped. This is the hierarchy the preview
    // paints from the root.
    public IEnumerable<ObjectIndexLevel> GroupingLevels => Levels
        .Where(level => level.IsEnabled && !level.IsObjectLevel)
        .Select(level => level.GetLevel());

    internal void MoveLevel(ObjectIndexLevelViewModel level, int offset) => MoveLevelTo(level, Levels.IndexOf(level) + offset);

    /// <summary>
    /// Move a level so that it occupies the slot at <paramref name="index"/>. When <paramref name="index" />
    /// is the current index, this is a no-op.
    /// </summary>
    public void MoveLevelTo(ObjectIndexLevelViewModel level, int index)
    {
        var current = Levels.IndexOf(level);
        // The upper bound is Count - 2 so nothing can displace the Object level in the last slot;
        // with five levels, MoveLevelTo(level, 9) lands at index 3.
        var target = Math.Clamp(index, 0, Levels.Count - 2);
        if (level.IsObjectLevel || current < 0 || current == target)
        {
            return;
        }

        Levels.Move(current, target);
        NotifyLevelsChanged();
        FeatureTelemetry.Trigger2(TelemetryEventKind.ObjectIndexViewSettings);
    }

    public ObjectIndexPresetViewModel? ActivePreset
    {
        // At most one preset is expected to match the current levels; the first match wins.
        get => Presets.FirstOrDefault(p => p.IsActive);
        set
        {
            // Setting an already active preset or null does nothing, so a binding echoing the
            // current value back does not reapply it.
            if (value is { IsActive: false })
            {
                ApplyPreset(value);
            }
        }
    }

    public void ApplyPreset(ObjectIndexPresetViewModel preset)
    {
        // Preset levels come first, the other non-object levels follow in their current order, and
        // Object goes last; with Module, Namespace, Folder, Type, Object and preset [Namespace,
        // Module] the result is Namespace, Module, Folder, Type, Object.
        var order = preset.Levels
            .Concat(Levels.Select(level => level.GetLevel())
                .Where(level => level != ObjectIndexLevel.Object && !preset.Levels.Contains(level)))
            .Append(ObjectIndexLevel.Object)
            .ToArray();
        applyingPreset = true;
        try
        {
            for (var target = 0; target < order.Length; target++)
            {
                // Each pass moves the wanted level into slot target, and earlier slots are already
                // settled, so after the loop Levels matches order exactly.
                var current = Levels.IndexOf(Levels.First(level => level.GetLevel() == order[target]));
                Levels.Move(current, target);
            }

            foreach (var level in Levels.Where(level => !level.IsObjectLevel))
            {
                // Only the preset's levels stay enabled; in the example above Folder and Type are
                // turned off.
                level.IsEnabled = preset.Levels.Contains(level.GetLevel());
            }
        }
        finally
        {
            applyingPreset = false;
        }

        NotifyLevelsChanged();
    }

    internal bool IsRestoring { get; private set; }

    /// <summary>
    /// Levels are stored by enum name and sort by name so a snapshot survives as plain strings; a
    /// null sort means the level had no selected sorting.
    /// </summary>
    public ImmutableArray<ObjectIndexLevelSnapshot> Capture() => [.. Levels
        .Select(level => new ObjectIndexLevelSnapshot(
            level.GetLevel().ToString(),
            level.IsEnabled,
            level.SelectedSorting?.GetSort().ToString(),
            level.SelectedSortDirection == ListSortDirection.Descending))];

    public void Restore(IEnumerable<ObjectIndexLevelSnapshot> snapshot)
    {
        // Names that match no current level are dropped, and if a name repeats only its first
        // entry is used.
        var saved = snapshot
            .Select(state => (state, level: Levels.FirstOrDefault(level => level.GetLevel().ToString() == state.Level)))
            .Where(pair => pair.level != null)
            .Select(pair => (pair.state, level: pair.level!))
            .DistinctBy(pair => pair.level)
            .ToArray();
        // Saved non-object levels take the front in saved order, levels missing from the snapshot
        // keep their relative order after them, and the object level stays last.
        var order = saved.Select(pair => pair.level)
            .Where(level => !level.IsObjectLevel)
            .Concat(Levels.Where(level => !level.IsObjectLevel && saved.All(pair => pair.level != level)))
            .Concat(Levels.Where(level => level.IsObjectLevel))
            .ToArray();
        applyingPreset = true;
        IsRestoring = true;
        try
        {
            for (var index = 0; index < order.Length; index++)
            {
                Levels.Move(Levels.IndexOf(order[index]), index);
            }

            foreach (var (state, level) in saved)
            {
                if (!level.IsObjectLevel)
                {
                    level.IsEnabled = state.IsEnabled;
                }

                // An unknown sort name leaves the level's current sorting unchanged.
                var sorting = level.Sortings.FirstOrDefault(sorting => sorting.GetSort().ToString() == state.Sort);
                if (sorting != null)
                {
                    level.SelectedSorting = sorting;
                }

                // A false flag maps to default, which is ListSortDirection.Ascending.
                level.SelectedSortDirection = state.Descending ? ListSortDirection.Descending : default;
            }
        }
        finally
        {
            applyingPreset = false;
            IsRestoring = false;
        }

        NotifyLevelsChanged();
    }

    private void NotifyLevelsChanged()
    {
        foreach (var level in Levels)
        {
            // Every level's position may have shifted, so each one refreshes its
            // position-dependent state.
            level.NotifyPositionChanged();
        }

        NotifyPresets();
    }

    // The levels changed, so the highlighted preset button may have changed.
    internal void NotifyPresets()
    {
        // Skipped during a preset or restore; the caller's final NotifyLevelsChanged does the work
        // once.
        if (applyingPreset) return;
        foreach (var preset in Presets)
        {
            preset.OnPropertyChanged(nameof(ObjectIndexPresetViewModel.IsActive));
        }

        OnPropertyChanged(nameof(ActivePreset));
        previewIsStale = true;
        OnPropertyChanged(nameof(Preview));
    }

    public Func<IReadOnlyList<ObjectIndexLevel>, ObjectIndexPreviewNodeViewModel>? PreviewProvider { get; set; }

    public ObjectIndexPreviewNodeViewModel Preview
    {
        get
        {
            // The tree is rebuilt only after a change marked it stale and a provider is set;
            // otherwise the last built tree is returned.
            if (previewIsStale && PreviewProvider is { } provider)
            {
                preview = provider([.. GroupingLevels]);
                previewIsStale = false;
            }

            return preview;
        }
    }
    public IEnumerable<ObjectIndexLevelDescriptor> CalculateDescriptors()
    {
        // Walks Levels in display order, so the first enabled level becomes the outermost group
        // and its sort is applied first.
        foreach (var level in Levels)
        {
            if (!level.IsEnabled)
            {
                continue;
            }

            var engineLevel = level.GetLevel();
            var sortType = level.SelectedSorting?.GetSort();
            yield return new()
            {
                Level = engineLevel,
                Sort = new()
                {
                    Sort = sortType,
                    Direction = level.SelectedSortDirection,
                },
            };
        }
    }

    /// <summary>
    /// Object yields no group because its entries are the items themselves; Namespace and Folder
    /// throw, so this path requires both to be disabled.
    /// </summary>
    public static PropertyGroupDescription? LevelToGroupDescriptor(ObjectIndexLevel level, Func<ObjectIndexProperty, string> resolvePath) => level switch
    {
        ObjectIndexLevel.Module => new PropertyGroupDescription(resolvePath(ObjectIndexProperty.Object_Module)),
        ObjectIndexLevel.Type => new PropertyGroupDescription(resolvePath(ObjectIndexProperty.Object_Type)),
        ObjectIndexLevel.Object => null,
        ObjectIndexLevel.Namespace or ObjectIndexLevel.Folder =>
            throw new NotSupportedException($"A collection view cannot be grouped by {level}."),
        _ => throw new SwitchExpressionException(level),
    };

    public (ImmutableArray<GroupDescription> View2GroupParams, ImmutableArray<SortDescription> View2SortParams) CalculateNewViewSettingsGroupsAndSorts()
    {
        var view2GroupParams = new List<GroupDescription>(3);
        var view2SortParams = new List<SortDescription>(3);

        foreach (var levelDescriptor in CalculateDescriptors())
        {
            if (LevelToGroupDescriptor(levelDescriptor.Level, resolvePath) is { } groupDescription)
            {
                view2GroupParams.Add(groupDescription);
            }

            view2SortParams.AddRange(levelDescriptor.Sort.ToSortDescriptions(levelDescriptor.Level, resolvePath));
        }

        // The fresh arrays are referenced nowhere else, so wrapping them without a copy keeps the
        // immutable arrays unchanged.
        return (ImmutableCollectionsMarshal.AsImmutableArray(view2GroupParams.ToArray()), ImmutableCollectionsMarshal.AsImmutableArray(view2SortParams.ToArray()));
    }

    public void ApplyGroupsAndSorts(ICollectionView view, ImmutableArray<GroupDescription> groups, ImmutableArray<SortDescription> sorts)
    {
        view.GroupDescriptions.Clear();
        view.SortDescriptions.Clear();
        foreach (var groupDescription in groups)
        {
            view.GroupDescriptions.Add(groupDescription);
        }

        foreach (var sortDescription in sorts)
        {
            view.SortDescriptions.Add(sortDescription);
        }
    }

    public bool HasViewSettingsChanged(ICollectionView view, ImmutableArray<GroupDescription> groups, ImmutableArray<SortDescription> sorts)
    {
        // Compares both lists element by element in order, so the same descriptions in a different
        // order count as a change.
        return !view.GroupDescriptions.SequenceEqual(groups) || !view.SortDescriptions.SequenceEqual(sorts);
    }

    public void ApplySettings(ICollectionView view)
    {
        var (groups, sorts) = CalculateNewViewSettingsGroupsAndSorts();
        // Skipping an unchanged view avoids clearing and re-adding descriptions, which would make
        // the view regroup and resort its items.
        if (HasViewSettingsChanged(view, groups, sorts))
        {
            ApplyGroupsAndSorts(view, groups, sorts);
        }
    }

    /// <summary>
    /// The first entry uses only levels that InitializeDefaults always adds; the others need the
    /// path levels, so they are offered only when includePathLevels is true.
    /// </summary>
    private static readonly ImmutableArray<ImmutableArray<ObjectIndexLevel>> PresetLevels = [
        [ObjectIndexLevel.Module, ObjectIndexLevel.Type],
        [ObjectIndexLevel.Namespace],
        [ObjectIndexLevel.Module, ObjectIndexLevel.Namespace],
        [ObjectIndexLevel.Namespace, ObjectIndexLevel.Module],
        [ObjectIndexLevel.Module, ObjectIndexLevel.Folder],
    ];
}
