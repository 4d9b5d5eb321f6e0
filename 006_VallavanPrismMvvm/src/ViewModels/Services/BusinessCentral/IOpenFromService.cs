/*
 * Wizard-style contract: an application URI, async next and download-path steps, and a NextEnabled
 * check.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;

using System.Threading.Tasks;

public interface IOpenFromService
{
    string ApplicationUri();

    Task NextAsync();

    Task PickDownloadPath();

    bool NextEnabled();
}
