using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public sealed partial class ObjectIndexLevelViewModel: ViewModel {
  /// <summary>
  /// Builds the view model for one level. Module and object levels get a list of selectable
  /// sortings with the first one preselected; the other levels get none and show FixedSortName
  /// instead.
  /// </summary>
  public ObjectIndexLevelViewModel(
      ObjectIndexViewSettingsViewModel settings,
      ObjectIndexLevel level,
      ListSortDirection sortDirection,
      bool isEnabled = true) {
    this.settings = settings;
    this.level = level;
    SelectedSortDirection = sortDirection;
    IsEnabled = isEnabled;

    Sortings = [ ];

    switch (level) {
      case ObjectIndexLevel.Module:
        Sortings.Add(new ObjectIndexSortViewModel(ObjectIndexSort.Topology));
        Sortings.Add(new ObjectIndexSortViewModel(ObjectIndexSort.Publisher));
        Sortings.Add(new ObjectIndexSortViewModel(ObjectIndexSort.Name));
        SelectedSorting = Sortings[0];
        break;
      case ObjectIndexLevel.Object:
        Sortings.Add(new ObjectIndexSortViewModel(ObjectIndexSort.Name));
        Sortings.Add(new ObjectIndexSortViewModel(ObjectIndexSort.Id));
        Sortings.Add(new ObjectIndexSortViewModel(ObjectIndexSort.Topology));
        SelectedSorting = Sortings[0];
        break;
    }

    // Set last, so the property changes made above fire no telemetry while the level is still
    // being built.
    constructed = true;
  }

  public ObservableCollection<ObjectIndexSortViewModel> Sortings { get; }

  public bool HasSortings => Sortings.Count > 0;

  /// <summary>
  /// The single fixed criterion shown as plain text in place of the selector for levels with
  /// no alternatives; <c>null</c> for levels that offer a selectable criterion.
  /// </summary>
  public string? FixedSortName => level switch {
    ObjectIndexLevel.Type => "Type order",
    ObjectIndexLevel.Namespace or ObjectIndexLevel.Folder => "Name",
    _ => null
  };
  /// <summary>
  /// Indicates whether this level participates in the active grouping.
  /// </summary>
  [ObservableProperty]
  public partial bool IsEnabled { get; set; } = true;

  /// <summary>
  /// The sorting applied within this level.
  /// </summary>
  [ObservableProperty]
  public partial ObjectIndexSortViewModel? SelectedSorting { get; set; }

  /// <summary>
  /// The sort direction applied within this level.
  /// </summary>
  [ObservableProperty]
  [NotifyPropertyChangedFor(nameof(IsAscending))]
  [NotifyPropertyChangedFor(nameof(SortDirectionName))]
  public partial ListSortDirection SelectedSortDirection { get; set; }

  /// <summary>
  /// <see langword="true"/> when <see cref="SelectedSortDirection"/> is ascending;
  /// otherwise <see langword="false"/> (descending).
  /// </summary>
  public bool IsAscending {
    get => SelectedSortDirection == ListSortDirection.Ascending;
    set => SelectedSortDirection = value ? ListSortDirection.Ascending : ListSortDirection.Descending;
  }

  private void TriggerTelemetry() {
    // Only real user edits are reported: nothing before construction ends, and nothing while the
    // settings are restoring saved values.
    if (constructed && !settings.IsRestoring) {
      FeatureTelemetry.Trigger2(TelemetryEventKind.ObjectIndexViewSettings);
    }
  }

  /// <summary>
  /// Whether the enabled checkbox can be toggled; it cannot for the object level.
  /// </summary>
  public bool IsEnabledEditable => !IsObjectLevel;

  /// <summary>
  /// Whether this level is the object level; its enabled checkbox is disabled.
  /// </summary>
  public bool IsObjectLevel => level == ObjectIndexLevel.Object;

  /// <summary>
  /// Returns the underlying <see cref="ObjectIndexLevel"/>.
  /// </summary>
  public ObjectIndexLevel GetLevel() {
    return level;
  }

  /// <summary>
  /// Name of the level.
  /// </summary>
  public string Name {
    get {
      return level switch {
        ObjectIndexLevel.Module    => "Module",
        ObjectIndexLevel.Type      => "Type",
        ObjectIndexLevel.Object    => "Object",
        ObjectIndexLevel.Namespace => "Namespace",
        ObjectIndexLevel.Folder    => "Folder",
        _ => throw new SwitchExpressionException(level)
      };
    }
  }

  /// <summary>
  /// Returns the title of the active sort direction.
  /// </summary>
  public string SortDirectionName => IsAscending ? nameof(ListSortDirection.Ascending) : nameof(ListSortDirection.Descending);

  /// <summary>
  /// Toggles between ascending and descending sort directions.
  /// </summary>
  [RelayCommand]
  public void ToggleSortDirection() => IsAscending = !IsAscending;
  
  /// <summary>
  /// Re-evaluates the CanMoveUp/CanMoveDown relays after the level's position (or the number
  /// of configurable levels) changes.
  /// </summary>
  internal void NotifyPositionChanged() {
    // The commands cache their CanExecute state and the check boxes read the plain properties, so
    // both have to be refreshed when the position changes.
    CanMoveUpCommand.NotifyCanExecuteChanged();
    CanMoveDownCommand.NotifyCanExecuteChanged();
    OnPropertyChanged(nameof(CanMoveLevelUp));
    OnPropertyChanged(nameof(CanMoveLevelDown));
  }

  /// <summary>
  /// Moves the level one slot earlier in settings.Levels.
  /// </summary>
  [RelayCommand(CanExecute = nameof(CanExecuteCanMoveUp))]
  public void CanMoveUp() => settings.MoveLevel(this, -1);

  /// <summary>
  /// Moves the level one slot later in settings.Levels.
  /// </summary>
  [RelayCommand(CanExecute = nameof(CanExecuteCanMoveDown))]
  public void CanMoveDown() => settings.MoveLevel(this, +1);

  /// <summary>
  /// Whether this level can be moved one position up: it is not the object level and not
  /// already the first level.
  /// </summary>
  public bool CanMoveLevelUp => !IsObjectLevel && settings.Levels.IndexOf(this) > 0;

  /// <summary>
  /// Whether this level can be moved one position down: it is not the object level and sits
  /// before the second-to-last position.
  /// </summary>
  public bool CanMoveLevelDown => !IsObjectLevel && settings.Levels.IndexOf(this) < settings.Levels.Count - 2;

  /// <summary>
  /// Also false when this level is not in settings.Levels at all, because IndexOf then returns -1.
  /// </summary>
  public bool CanExecuteCanMoveUp() => CanMoveLevelUp;
  /// <summary>
  /// The bound is Count - 2, so a level can never move into the last slot. With four levels, only
  /// indexes 0 and 1 can move down.
  /// </summary>
  public bool CanExecuteCanMoveDown() => CanMoveLevelDown;

  partial void OnIsEnabledChanged(bool value) {
    // Enabling or disabling a level changes which preset matches the grouping, so the presets have
    // to update their active state.
    settings.NotifyPresets();
    TriggerTelemetry();
  }

  partial void OnSelectedSortingChanged(ObjectIndexSortViewModel? value) => TriggerTelemetry();
  partial void OnSelectedSortDirectionChanged(ListSortDirection value) => TriggerTelemetry();

  private readonly ObjectIndexViewSettingsViewModel settings;
  private readonly bool constructed;
  private readonly ObjectIndexLevel level;
}
