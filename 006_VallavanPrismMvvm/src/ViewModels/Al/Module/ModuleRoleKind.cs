/*
 * Six module roles, from Platform through Extension; Platform is the default value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public enum ModuleRoleKind
{
    Platform,
    System,
    Base,
    Application,
    Test,
    Extension
}
