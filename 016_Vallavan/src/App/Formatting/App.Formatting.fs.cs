/*
 * Turns a key/flag pair into an F# value option that holds the key only when the flag is true.
 */
namespace App.Formatting;

using System.Collections.Generic;
using Microsoft.FSharp.Core;

internal static class KeyOptionHelper {
    internal static FSharpValueOption<TKey> KeyIfTrue<TKey>(KeyValuePair<TKey, bool> kv) {
        // A false flag yields ValueNone, and the key is discarded.
        if (kv.Value)
            return FSharpValueOption<TKey>.NewValueSome(kv.Key);
        else
            return FSharpValueOption<TKey>.ValueNone;
    }
}
