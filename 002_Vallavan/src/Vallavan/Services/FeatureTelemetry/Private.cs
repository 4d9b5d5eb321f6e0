using System;
using System.Threading;

namespace Vallavan.Services.FeatureTelemetry
{
    [Microsoft.FSharp.Core.AutoOpen]
    internal static class Private
    {
        /// <summary>
        /// A use count that admits any number of concurrent users, where a lock would
        /// serialize them, and tells whether none is in use at the moment.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.Sealed]
        internal sealed class SharedSuspendable
        {
            internal int counter;

            internal bool IsFree
            {
                get
                {
                    // A volatile read so that a check on another thread sees the latest count
                    // without taking a lock.
                    return Volatile.Read(ref counter) == 0;
                }
            }

            internal IDisposable Use()
            {
                // Incremented before the token exists, so the count is already nonzero when Use
                // returns.
                int count = Interlocked.Increment(ref counter);
                return (new Private.SuspendToken(this));
            }
        }

        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        internal sealed class SuspendToken : IDisposable
        {
            public SharedSuspendable Owner;

            internal SuspendToken(SharedSuspendable owner)
            {
                Owner = owner;
            }

            void IDisposable.Dispose()
            {
                // There is no guard against a second Dispose; each call decrements once more.
                int count = Interlocked.Decrement(ref Owner.counter);
            }
        }
    }
}
