/*
 * Represents one namespace, Using, that another, Context, uses. Namespace reports the used one.
 * Details asks, through Context's workspace messenger, to open details of that usage.
 */
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;
#pragma warning disable CS9216

public sealed partial class NamespaceUsingViewModel : ViewModel, INamespaceElementViewModel
{
    public required NamespaceViewModel Context { get; init; }
    
    public required NamespaceViewModel Using { get; init; }

    public NamespaceViewModel Namespace => Using;

    /// <summary>
    /// The toolkit generates a DetailsCommand property from this method for binding.
    /// </summary>
    [RelayCommand]
    public void Details()
    {
        PrismMessenger.Workspace(Context.WorkspaceId).Send(new OpenNamespaceUsageDetailsMessage(Context.NamespaceName, Using.NamespaceName));
    }
}
