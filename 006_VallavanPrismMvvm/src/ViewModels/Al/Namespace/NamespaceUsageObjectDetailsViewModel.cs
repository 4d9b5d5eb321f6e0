/*
 * Represents one source-to-target object pair inside a namespace usage and asks the workspace to
 * open the usages between the two objects. FindUsages takes the messenger for the workspace of the
 * owning collection's Source namespace. It sends the two objects' integer symbols, source first.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;

using ObjectSymbol = int;

public sealed partial class NamespaceUsageObjectDetailsViewModel : ViewModel
{
  public required NamespaceUsageDetailsCollectionViewModel Collection { get; init; }
  public required IObjectReferenceViewModel SourceObject { get; init; }
  public required IObjectReferenceViewModel TargetObject { get; init; }

  private ObjectSymbol SourceObjectSymbol => SourceObject.Node.Symbol.Value;
  private ObjectSymbol TargetObjectSymbol => TargetObject.Node.Symbol.Value;

  [RelayCommand]
  public void FindUsages()
  {
    var messenger = PrismMessenger.Workspace(Collection.Source.WorkspaceId);
    messenger.Send(new OpenNamespaceToNamespaceObjectUsagesMessage(SourceObjectSymbol, TargetObjectSymbol));
  }
}
