/*
 * Adds ToEnglishText to DateTime, forwarding to DateTimeHelper.english.
 */
using Microsoft.FSharp.Core;
using System;

namespace Vallavan.Time;

[AutoOpen]
public static class Typex_DateTime
{
    extension(DateTime @this)
    {
        public string ToEnglishText() => DateTimeHelper.english(@this);
    }
}
