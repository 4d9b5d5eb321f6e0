/*
 * Three authentication kinds, Windows, Basic and EntraId, with Windows as the default.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;

public enum BcAuthType
{
    Windows,
    Basic,
    EntraId
}
