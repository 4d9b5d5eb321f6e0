using System.Windows;
using System.Windows.Controls;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The views: a data template per view model the program shows, and plain placeholders for the
/// theme brushes and the code font the view models look up by key.
/// </summary>
public partial class Views : ResourceDictionary
{
    public Views() => InitializeComponent();

    /// <summary>A line chosen by Go to line is brought into view.</summary>
    void ScrollSelectedIntoView(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ListBox { SelectedItem: { } line } list) list.ScrollIntoView(line);
    }
}
