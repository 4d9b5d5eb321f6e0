/*
 * Filter scope for object types; All is first and the default value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public enum ObjectTypeFilterScope
{
    All,

    BaseObjects,

    ExtensionObjects,

    Customizations
}
