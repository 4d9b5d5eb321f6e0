/*
 * Contract for a data context that is handed a PrismGraphControl together with a cancellation
 * token.
 */
namespace Vallavan.Prism.Mvvm;

using System.Threading;

public interface IPrismGraphControlDataContext
{
    void UseGraphControl(PrismGraphControl control, CancellationToken cancellationToken);
}
