/*
 * Describes one row of the outline filter flyout. Its inclusion state lives with the owner and is
 * reached through the two delegates passed in.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Outline;

/// <summary>
/// Represents a single selectable item in the outline filter flyout,
/// such as a specific object type or declaration kind.
/// </summary>
public sealed class OutlineFilterItemViewModel : ViewModel
{
  public OutlineFilterItemViewModel(
    object key,
    string name,
    string iconKey,
    string automationId,
    int count,
    Func<bool> isIncluded,
    Action<bool> setIncluded)
  {
    this.isIncluded = isIncluded;
    this.setIncluded = setIncluded;
    this.Key = key;
    this.Name = name;
    this.IconKey = iconKey;
    this.AutomationId = automationId;
    this.Count = count;
  }

  public object Key { get; }
  public string Name { get; }
  public string IconKey { get; }
  public string AutomationId { get; }
  /// <summary>
  /// Derives the companion control's ID, so "Kind_IncludeCheckBox" becomes "Kind_OnlyButton".
  /// </summary>
  public string OnlyAutomationId => this.AutomationId.Replace("_Include", "_Only")
    .Replace("CheckBox", "Button");
  public int Count { get; }

  private readonly Func<bool> isIncluded;
  private readonly Action<bool> setIncluded;

  /// <summary>
  /// The setter raises no change notification, so the owner calls Refresh after it changes the
  /// underlying state.
  /// </summary>
  public bool IsIncluded {
    get => this.isIncluded();
    set => this.setIncluded(value);
  }

  public void Refresh() => this.OnPropertyChanged(nameof(this.IsIncluded));
}
