/*
 * Adds list helpers that insert a value next to the first occurrence of an anchor, as found by
 * IndexOf. Each returns the index where the value was placed, or ValueNone with the list unchanged
 * when the anchor is absent.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Index
{
    [AutoOpen]
    public static class Typex_List_PositioningExtensions
    {
        public static FSharpValueOption<int> InsertBefore<T>(IList<T> @this, T value, T anchor)
        {
            int index = @this.IndexOf(anchor);
            if (index == -1)
            {
                return FSharpValueOption<int>.ValueNone;
            }

            @this.Insert(index, value);
            return FSharpValueOption<int>.NewValueSome(index);
        }

        public static FSharpValueOption<int> InsertAfter<T>(IList<T> @this, T value, T anchor)
        {
            int index = @this.IndexOf(anchor);
            if (index == -1)
            {
                return FSharpValueOption<int>.ValueNone;
            }

            // If the anchor is at index 2, the value goes to index 3 and the anchor stays at 2.
            int insertAt = index + 1;
            @this.Insert(insertAt, value);
            return FSharpValueOption<int>.NewValueSome(insertAt);
        }
    }
}
