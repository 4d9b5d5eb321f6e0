/*
 * Describes one selectable filter option with a fixed label, icon and object count, plus an
 * observable selection flag.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

/// <summary>
/// View model for filtering objects in a particular module.
/// </summary>
public sealed partial class DependencyKindFilterViewModel : ViewModel
{
    public DependencyKindFilterViewModel(string label, string toolTip, string iconName, int count)
    {
        this.Label = label;
        // The noun follows the count, so a count of 1 gives "… 1 object." and a count of 0 or 5
        // gives "… 5 objects.".
        this.ToolTip = $"{toolTip} {count} {(count == 1 ? "object" : "objects")}.";
        this.IconName = iconName;
        this.Count = count;
    }
    
    public string Label { get; }
    public string ToolTip { get; }
    public string IconName { get; }
    public int Count { get; }

    [ObservableProperty]
    public partial bool IsSelected { get; set; }
}
