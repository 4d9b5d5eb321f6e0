/*
 * Five levels of the object index; Module is first and the default.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public enum ObjectIndexLevel
{
    Module,
    Type,
    Object,
    Namespace,
    Folder
}
