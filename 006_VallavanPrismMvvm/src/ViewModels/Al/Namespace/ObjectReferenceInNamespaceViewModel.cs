/*
 * Ties an object reference to the namespace it is listed under, so it can sit among other
 * namespace elements; it has no commands.
 */
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;
#pragma warning disable CS9216

public sealed class ObjectReferenceInNamespaceViewModel : ViewModel, INamespaceElementViewModel
{
    public required NamespaceViewModel             Namespace        { get; init; }
    public required IObjectReferenceViewModel ObjectReference { get; init; }
}
