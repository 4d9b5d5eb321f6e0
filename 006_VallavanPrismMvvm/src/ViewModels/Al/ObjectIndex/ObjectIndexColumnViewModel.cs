/*
 * Describes one object index column: its column key and header are fixed at construction, while
 * IsShown is an observable toggle that starts at the default visibility. IsShownByDefault keeps
 * that starting value after IsShown changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public sealed partial class ObjectIndexColumnViewModel : ViewModel
{
    private ObjectIndexColumn column;
    private string header;
    private bool isShownByDefault;
    [ObservableProperty]
    public partial bool IsShown { get; set; }
    public ObjectIndexColumn Column => column;
    public string Header => header;
    public bool IsShownByDefault => isShownByDefault;

    public ObjectIndexColumnViewModel(ObjectIndexColumn column, string header, bool isShown = true)
    {
        this.column = column;
        this.header = header;
        this.isShownByDefault = isShown;
        this.IsShown = isShownByDefault;
    }
}
