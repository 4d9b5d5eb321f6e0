using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static partial class Typex_OTel
{
    /// <summary><see cref="SetTagSafe"/> under a second name.</summary>
    public static void SetTag(Activity @this, string name, object value) => SetTagSafe(@this, name, value);

    /// <summary><see cref="SetErrorWithException"/> under a second name.</summary>
    public static void SetError(Activity @this, Exception theException) => SetErrorWithException(@this, theException);

    /// <summary><see cref="AddNamedEvent"/> under a second name.</summary>
    public static void AddEvent(Activity @this, string eventName) => AddNamedEvent(@this, eventName);

    /// <summary><see cref="AddEventWithTags"/> under a second name.</summary>
    public static void AddEvent<TValue>(Activity @this, string eventName, IEnumerable<Tuple<string, TValue>> tags) => AddEventWithTags(@this, eventName, tags);

    /// <summary><see cref="SetOptionalTag"/> under a second name.</summary>
    public static void SetTagIfSome<TValue>(Activity @this, string name, FSharpOption<TValue> value) => SetOptionalTag(@this, name, value);

    /// <summary><see cref="RecordException"/> under a second name.</summary>
    public static void AddException(Activity @this, Exception theException) => RecordException(@this, theException);

    extension(Activity @this)
    {
        /// <summary><see cref="SetTagSafe"/> as a member of the span.</summary>
        public void WithTag(string name, object value) => SetTagSafe(@this, name, value);

        /// <summary><see cref="AddNamedEvent"/> as a member of the span.</summary>
        public void WithEvent(string eventName) => AddNamedEvent(@this, eventName);
    }
}
