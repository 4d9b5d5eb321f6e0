using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>
/// A search mode. It is shown by its <see cref="Label"/>; <see cref="Token"/> is the
/// token it stands for.
/// </summary>
public sealed record SearchPaletteMode(string Label, string Token)
{
    /// <summary>
    /// Lets a bound list or combo box show the label rather than the record's generated text.
    /// </summary>
    public override string ToString() => Label;
}

/// <summary>
/// A filter toggle. Changing it reports the change through the callback given at construction.
/// </summary>
public sealed partial class SearchPaletteKindViewModel : ObservableObject
{
    readonly Action changed;

    public SearchPaletteKindViewModel(string word, string label, Action changed)
    {
        // The callback is called on every user change, so it must stay valid for the toggle's
        // lifetime.
        this.changed = changed;
        Word = word;
        Label = label;
    }

    public string Word { get; }

    public string Label { get; }

    /// <summary>
    /// The generated setter raises no change for an equal value, so reassigning the same state
    /// never calls the callback.
    /// </summary>
    [ObservableProperty]
    public partial bool IsChecked { get; set; }

    /// <summary>
    /// Whether the toggle is being changed programmatically; while set, a change is not reported.
    /// </summary>
    internal bool IsUpdating { get; set; }

    partial void OnIsCheckedChanged(bool value)
    {
        // Programmatic updates set IsUpdating first, so bulk changes do not rerun the search once
        // per toggle.
        if (!IsUpdating)
        {
            changed();
        }
    }
}
