using System.Threading;

namespace Vallavan.Basis;

/// <summary>
/// A thread-safe count of done items against a count of known items.
/// </summary>
public sealed class ProgressCounter
{
    private long index;
    private long total;

    public ProgressCounter() { }

    public void Increment() => Interlocked.Increment(ref index);

    public void IncrementTotal() => Interlocked.Increment(ref total);

    /// <summary>The total is unknown until the first item is counted in.</summary>
    public ProgressIndex Progress
    {
        get
        {
            uint t = (uint)Interlocked.Read(ref total);
            return new ProgressIndex((uint)Interlocked.Read(ref index),
                t == 0u ? Microsoft.FSharp.Core.FSharpValueOption<uint>.ValueNone : Microsoft.FSharp.Core.FSharpValueOption<uint>.NewValueSome(t));
        }
    }
}
