/*
 * Pairs a namespace with a namespace it uses. Namespace returns the used one, so
 * NamespaceCollectionViewModel keys, sorts and filters this pair by that name. Details sends the
 * used name first, then the context name, on the context's workspace messenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;

public sealed partial class NamespaceUsageViewModel : ViewModel, INamespaceElementViewModel
{
  public required NamespaceViewModel Context { get; init; }
  public required NamespaceViewModel Usage { get; init; }

  public NamespaceViewModel Namespace => Usage;

  [RelayCommand]
  public void Details()
  {
    var messenger = PrismMessenger.Workspace(Context.WorkspaceId);
    messenger.Send(new OpenNamespaceUsageDetailsMessage(Usage.NamespaceName, Context.NamespaceName));
  }
}
