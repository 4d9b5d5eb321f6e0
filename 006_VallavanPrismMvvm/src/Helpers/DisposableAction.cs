namespace Vallavan.Prism.Mvvm.Helpers;

/// <summary>
/// Runs the action on each Dispose (it does not guard against a second Dispose).
/// </summary>
public sealed class DisposableAction(Action action) : IDisposable
{
    public void Dispose() => action();
}
