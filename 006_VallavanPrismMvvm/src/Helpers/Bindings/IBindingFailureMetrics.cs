/*
 * Read-only view of binding failures: a count and the list of recorded failures.
 */
namespace Vallavan.Prism.Mvvm.Helpers.Bindings;

using System.Collections.Generic;

public interface IBindingFailureMetrics
{
    int ErrorCount { get; }

    IReadOnlyList<BindingFailure> Failures { get; }
}
