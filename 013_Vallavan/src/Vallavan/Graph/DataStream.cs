/*
 * Turns a DataStream into an async sequence or into one immutable array. The stream holds either
 * an in-memory block (Tag 1, read through _block) or a channel reader (any other tag, read through
 * _reader). toBlockAsync defers the choice to BlockAsyncFactory, which runs only when the returned
 * async starts. From there the block case completes at once through BlockAsyncBody, while the
 * reader case goes to ChannelReader.toBlock.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Control;
using System.Collections.Immutable;
using System.Threading;

namespace Vallavan.Graph;

using Vallavan.Basis;
using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public static class DataStream
{
    public static IAsyncEnumerable<T> toAsyncSeq<T>(DataStream<T> xs)
    {
        // The default token can never be cancelled, so reading ends only when the channel
        // completes or the consumer stops enumerating.
        var returnType = default(CancellationToken);
        if (xs.Tag != 1)
        {
            return xs._reader.ReadAllAsync(returnType);
        }
        return FSharp.Control.AsyncSeq.ofSeq<T>(xs._block);
    }

    public static FSharpAsync<ImmutableArray<T>> toBlockAsync<T>(DataStream<T> xs)
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImmutableArray<T>>
        (
            new BlockAsyncFactory<T>(xs)
        );
    }

    [Serializable]
    internal sealed class BlockAsyncFactory<T> : FSharpFunc<Unit, FSharpAsync<ImmutableArray<T>>>
    {
        public DataStream<T> xs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BlockAsyncFactory(DataStream<T> xs)
        {
            this.xs = xs;
        }

        /// <summary>
        /// Tag is checked only when the async actually starts, not when toBlockAsync is called.
        /// </summary>
        public override FSharpAsync<ImmutableArray<T>> Invoke(Unit unitVar)
        {
            if (xs.Tag != 1)
            {
                return ChannelReader.toBlock<T>(xs._reader);
            }
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<ImmutableArray<T>>
            (
                new BlockAsyncBody<T>(xs._block)
            );
        }
    }

    [Serializable]
    internal sealed class BlockAsyncBody<T> : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<ImmutableArray<T>>,
        Microsoft.FSharp.Control.AsyncReturn>
    {
        public ImmutableArray<T> block;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BlockAsyncBody(ImmutableArray<T> block)
        {
            this.block = block;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(
            Microsoft.FSharp.Control.AsyncActivation<ImmutableArray<T>> ctxt)
        {
            // Completes synchronously by passing the stored block to the activation's success
            // continuation.
            return Microsoft.FSharp.Control.AsyncActivation<ImmutableArray<T>>.Success(ctxt, block);
        }
    }
}
