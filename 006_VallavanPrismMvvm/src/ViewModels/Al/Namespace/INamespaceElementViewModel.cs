/*
 * Implemented by view models that expose their owning NamespaceViewModel as Namespace.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;

public interface INamespaceElementViewModel
{
    NamespaceViewModel Namespace { get; }
}
