/*
 * Wraps ImmutableArray builders: create reserves capacity, and moveOrCopyToImmutable takes over
 * the buffer when exactly full, otherwise copying the filled items.
 */
using System.Collections.Immutable;

namespace Vallavan.Basis;

public static class BlockBuilder
{
    public static ImmutableArray<T>.Builder create<T>(int initialCapacity) => ImmutableArray.CreateBuilder<T>(initialCapacity);

    public static ImmutableArray<T> moveOrCopyToImmutable<T>(ImmutableArray<T>.Builder builder)
    {
        if (builder.Count == builder.Capacity)
        {
            return builder.MoveToImmutable();
        }
        return builder.ToImmutable();
    }
}
