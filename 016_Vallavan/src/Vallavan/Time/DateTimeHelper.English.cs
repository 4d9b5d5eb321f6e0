using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;

namespace Vallavan.Time;

public static partial class DateTimeHelper
{
    /// <summary>
    /// How long ago (or ahead) the time is from now, in words: "less than a minute", "12 minutes",
    /// "about 3 hours", "4 days", "about a month", "2 years"...
    /// </summary>
    public static string english(DateTime time)
    {
        TimeSpan currentDuration = DateTime.Now - time;
        var totalMinutes = new FSharpRef<double>(Math.Abs(currentDuration.TotalMinutes));
        // Each text applies below its number of minutes; the first that applies is taken.
        var texts = new List<KeyValuePair<double, Func<string>>>
        {
            new(1.0, LessThanMinuteText.Invoke),
            new(2.0, AboutMinuteText.Invoke),
            new(45.0, new MinutesFormatter(totalMinutes).Invoke),
            new(90.0, AboutHourText.Invoke),
            new(24.0 * 60.0, new HoursFormatter(currentDuration).Invoke),
            new(48.0 * 60.0, DayText.Invoke),
            new(30.0 * 24.0 * 60.0, new DaysFormatter(currentDuration).Invoke),
            new(60.0 * 24.0 * 60.0, AboutMonthText.Invoke),
            new(365.0 * 24.0 * 60.0, new MonthsFormatter(currentDuration).Invoke),
            new(2.0 * 365.0 * 24.0 * 60.0, AboutYearText.Invoke),
        };
        var applies = new MinuteThresholdPredicate(totalMinutes);
        foreach (var text in texts)
        {
            if (applies.Invoke(text))
            {
                return text.Value();
            }
        }
        return new YearsFormatter(currentDuration).Invoke();
    }
}
