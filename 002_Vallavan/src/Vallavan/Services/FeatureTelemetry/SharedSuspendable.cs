/*
 * Counts how many holders are using a shared object: Use atomically raises the count and returns a
 * token whose disposal lowers it, and IsFree reports whether the count is zero.
 */
using System;
using System.Threading;

namespace Vallavan.Services.FeatureTelemetry;

[Microsoft.FSharp.Core.AutoOpenAttribute]
internal static class Private
{
    [Serializable()]
    internal sealed class SharedSuspendable
    {
        internal int counter = 0;

        /// <summary>
        /// The volatile read lets this thread see counts changed by other threads' Interlocked
        /// calls.
        /// </summary>
        internal bool IsFree => Volatile.Read(ref counter) == 0;

        internal IDisposable Use()
        {
            var postIncrement = Interlocked.Increment(ref counter);

            return new SuspensionToken(this);
        }
    }

    [Serializable()]
    internal sealed class SuspensionToken : IDisposable
    {
        public SharedSuspendable owner;

        internal SuspensionToken(SharedSuspendable owner)
        {
            this.owner = owner;
        }

        void IDisposable.Dispose()
        {
            var postDecrement = Interlocked.Decrement(ref owner.counter);
        }
    }
}
