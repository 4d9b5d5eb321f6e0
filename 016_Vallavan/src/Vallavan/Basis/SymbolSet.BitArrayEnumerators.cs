using System.Collections;
using System.Collections.Generic;

namespace AgentRuntime
{
    internal static class BitArrayEnumerators
    {
        /// <summary>
        /// The indexes of the set bits, from the start index upward; the array is read as the
        /// sequence is walked. (pending and count are the compiled sequence's state, unused on
        /// entry.)
        /// </summary>
        internal sealed class SetBitsSequence : IEnumerable<int>
        {
            private readonly BitArray bits;
            private readonly int start;

            internal SetBitsSequence(BitArray bits, IEnumerator<int> pending, int start, int count)
            {
                this.bits = bits;
                this.start = start;
            }

            public IEnumerator<int> GetEnumerator()
            {
                for (int i = start; i < bits.Length; i++)
                {
                    if (bits[i]) yield return i;
                }
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }

    internal static class BitVector128Init
    {
        internal static int BitVector128InitState;
    }
}
