/*
 * Service kinds OnPrem, Cloud and CosmoAlpaca; OnPrem is the default value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;

public enum BcServiceType
{
    OnPrem,
    Cloud,
    CosmoAlpaca
}
