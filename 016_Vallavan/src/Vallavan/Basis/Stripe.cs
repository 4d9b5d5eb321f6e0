/*
 * Formats a date as an uppercase en-US month abbreviation, then the day without padding, then the
 * year. For example, day 5 prints as "5", not "05", after the month text.
 */
using System;

namespace Vallavan.Basis;

[Serializable]
public sealed class Stripe
{
    public static string ShortInvoiceDateFormat(System.DateOnly date)
    {
        var culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
        var year = date.Year.ToString();
        var day = date.Day.ToString();
        var month = date.ToString("MMM", culture).ToUpper();
        return $"{month} {day}, {year}";
    }

    public static string ShortInvoiceDateFormat(System.DateTime dateTime) =>
        ShortInvoiceDateFormat(System.DateOnly.FromDateTime(dateTime));

    /// <summary>
    /// Uses the calendar date on the offset's own clock, with no conversion to UTC or local time.
    /// </summary>
    public static string ShortInvoiceDateFormat(System.DateTimeOffset dateTimeOffset) =>
        ShortInvoiceDateFormat(System.DateOnly.FromDateTime(dateTimeOffset.DateTime));
}
