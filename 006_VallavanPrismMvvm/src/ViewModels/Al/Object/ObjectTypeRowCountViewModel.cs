/*
 * One row of counts: a required base count plus optional extension and customization counts,
 * summed by Total. Total is computed on each read, so a caller must call TotalChanged after any
 * count changes to refresh bindings.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public sealed partial class ObjectTypeRowCountViewModel : ViewModel
{
    [ObservableProperty]
    public partial ObjectTypeCountViewModel? Extension { get; set; }

    [ObservableProperty]
    public partial ObjectTypeCountViewModel? Customization { get; set; }

    public required ObjectTypeCountViewModel Base { get; init; }

    public int Total
    {
        get
        {
            var total = Base.Count;
            if (Extension is not null) total += Extension.Count;
            if (Customization is not null) total += Customization.Count;
            return total;
        }
    }

    /// <summary>
    /// Only raises a change notification for Total; nothing here watches the Count values, so this
    /// call is what refreshes the displayed sum.
    /// </summary>
    public void TotalChanged()
    {
        OnPropertyChanged(nameof(Total));
    }
}
