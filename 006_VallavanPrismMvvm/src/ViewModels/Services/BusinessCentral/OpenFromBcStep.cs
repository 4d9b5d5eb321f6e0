/*
 * Two steps in declared order: ConnectionInfoString first and Connect second.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;

public enum OpenFromBcStep
{
    ConnectionInfoString,
    Connect
}
