using System.Threading.Tasks;

namespace Vallavan.Basis;

/// <summary>
/// A task completion source whose awaiters resume asynchronously, so whoever completes it is never
/// held up running their continuations.
/// </summary>
public class SafeTaskCompletionSource<T> : TaskCompletionSource<T>
{
    public SafeTaskCompletionSource() : base(TaskCreationOptions.RunContinuationsAsynchronously)
    {
    }
}
