using System.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The views: a data template per view model the program shows, and plain placeholders for the
/// theme brushes and the code font the view models look up by key.
/// </summary>
public partial class Views : ResourceDictionary
{
    public Views() => InitializeComponent();
}
