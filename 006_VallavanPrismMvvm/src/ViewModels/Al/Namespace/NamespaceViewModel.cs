/*
 * Models one namespace of a workspace, optionally scoped to a module. It carries its
 * subnamespaces, the namespaces it uses, those that use it, and its objects. The constructor
 * creates all four collections and passes resolvePath only to the object collection. Navigate
 * sends a navigation message on the messenger for WorkspaceId.
 */
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;
using Vallavan.Prism.Mvvm.ViewModels.Al.Module;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;

public sealed partial class NamespaceViewModel : ViewModel, INamespaceElementViewModel
{
    public NamespaceViewModel(Func<ObjectIndexProperty, string?> resolvePath)
    {
        Subnamespaces   = new ();
        Usings          = new ();
        Usages          = new ();
        Objects         = new (resolvePath);
    }

    public required WorkspaceId WorkspaceId { get; init; }
    
    public ModuleViewModel? ModuleScope { get; init; }

    public required NamespaceNameViewModel Name { get; init; }

    public NamespaceCollectionViewModel Subnamespaces { get; }
    
    public NamespaceCollectionViewModel Usings { get; }

    public NamespaceCollectionViewModel Usages { get; }

    public NamespaceObjectCollectionViewModel Objects { get; }

    public NamespaceName NamespaceName => Name.NamespaceName;

    /// <summary>
    /// Returns itself, whereas the wrapper elements in this folder return a related namespace.
    /// </summary>
    public NamespaceViewModel Namespace => this;

    /// <summary>
    /// The toolkit generates a NavigateCommand property from this method.
    /// </summary>
    [RelayCommand]
    public void Navigate()
    {
        PrismMessenger.Workspace(WorkspaceId).Send(new NavigateToNamespaceMessage(NamespaceName));
    }
}
