/*
 * Holds function objects that produce English phrases for elapsed-time ranges, from "less than a
 * minute" up to whole years. Fixed-phrase classes are static and take no state. Formatter classes
 * capture a duration or a minute count and compute the number when invoked.
 * MinuteThresholdPredicate compares a minute count against the keys of threshold-to-phrase pairs,
 * whose values are Func<string> producers like these. Numbers are formatted with the invariant
 * culture, so output does not depend on the machine's locale.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Vallavan.Time;

[RequireQualifiedAccess]
public static partial class DateTimeHelper
{
    /// <summary>
    /// Fixed phrases take no input, so these classes are static and expose only Invoke.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class LessThanMinuteText
    {
        internal static string Invoke()
        {
            return "less than a minute";
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class AboutMinuteText
    {
        internal static string Invoke()
        {
            return "about a minute";
        }
    }

    /// <summary>
    /// Reads minutes from a shared reference cell at call time, so it formats whatever value the
    /// cell holds when Invoke runs, not when the object was built.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MinutesFormatter
    {
        /// <summary>
        /// Same kind of cell as MinuteThresholdPredicate holds, so one cell can feed both the test
        /// and the text.
        /// </summary>
        public FSharpRef<double> totalMinutes;

        public MinutesFormatter(FSharpRef<double> totalMinutes)
        {
            this.totalMinutes = totalMinutes;
        }

        internal string Invoke()
        {
            // Math.Round uses banker's rounding, so 2.5 minutes gives "2 minutes" and 3.5 gives "4
            // minutes".
            double val = Math.Round(totalMinutes.contents);
            return val.ToString((string)null, (IFormatProvider)CultureInfo.InvariantCulture) + " minutes";
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class AboutHourText
    {
        internal static string Invoke()
        {
            return "about an hour";
        }
    }

    /// <summary>
    /// Captures the duration by value; the sign is dropped when formatting.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HoursFormatter
    {
        public TimeSpan currentDuration;

        public HoursFormatter(TimeSpan currentDuration)
        {
            this.currentDuration = currentDuration;
        }

        internal string Invoke()
        {
            string text = "about ";
            TimeSpan timeSpan = currentDuration;
            double totalHours = timeSpan.TotalHours;
            // Absolute value first, so past and future durations read the same; 90 minutes is 1.5
            // hours, which rounds to 2, giving "about 2 hours".
            double val = Math.Round(Math.Abs(totalHours));
            return text + val.ToString((string)null, (IFormatProvider)CultureInfo.InvariantCulture) + " hours";
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class DayText
    {
        internal static string Invoke()
        {
            string text = "a day";
            return text;
        }
    }

    /// <summary>
    /// Floors rather than rounds, so 47 hours (about 1.96 days) gives "1 days".
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DaysFormatter
    {
        public TimeSpan currentDuration;

        public DaysFormatter(TimeSpan currentDuration)
        {
            this.currentDuration = currentDuration;
        }

        internal string Invoke()
        {
            TimeSpan timeSpan = currentDuration;
            double totalDays = timeSpan.TotalDays;
            // Floor after Abs means a negative 2.5-day span also gives "2 days".
            double val = Math.Floor(Math.Abs(totalDays));
            string text = val.ToString((string)null, (IFormatProvider)CultureInfo.InvariantCulture) + " days";
            return text;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class AboutMonthText
    {
        internal static string Invoke()
        {
            return "about a month";
        }
    }

    /// <summary>
    /// Counts months as 30 days each.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MonthsFormatter
    {
        public TimeSpan currentDuration;

        public MonthsFormatter(TimeSpan currentDuration)
        {
            this.currentDuration = currentDuration;
        }

        internal string Invoke()
        {
            TimeSpan timeSpan = currentDuration;
            // 75 days divides to 2.5, which floors to "2 months".
            double totalDays = timeSpan.TotalDays / 30.0;
            double val = Math.Floor(Math.Abs(totalDays));
            string text = val.ToString((string)null, (IFormatProvider)CultureInfo.InvariantCulture) + " months";
            return text;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class AboutYearText
    {
        internal static string Invoke()
        {
            return "about a year";
        }
    }

    /// <summary>
    /// Counts years as 365 days, ignoring leap days.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class YearsFormatter
    {
        public TimeSpan currentDuration;

        public YearsFormatter(TimeSpan currentDuration)
        {
            this.currentDuration = currentDuration;
        }

        internal string Invoke()
        {
            TimeSpan timeSpan = currentDuration;
            // 800 days divides to about 2.19, which floors to "2 years".
            double totalDays = timeSpan.TotalDays / 365.0;
            double val = Math.Floor(Math.Abs(totalDays));
            string text = val.ToString((string)null, (IFormatProvider)CultureInfo.InvariantCulture) + " years";
            return text;
        }
    }

    /// <summary>
    /// Tests whether the captured minute count is below an entry's key, the key being a minute
    /// threshold paired with its phrase producer.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MinuteThresholdPredicate
    {
        public FSharpRef<double> totalMinutes;

        public MinuteThresholdPredicate(FSharpRef<double> totalMinutes)
        {
            this.totalMinutes = totalMinutes;
        }

        internal bool Invoke(KeyValuePair<double, Func<string>> n)
        {
            // Strictly less than, so a count equal to a key does not match that entry; with a key
            // of 1, exactly 1.0 minutes fails and 0.9 passes.
            return totalMinutes.contents < n.Key;
        }
    }
}
