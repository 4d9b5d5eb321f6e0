/*
 * Wraps display text that contains a space in double quotes, adding only whichever of the opening
 * or closing quote is missing. Text with no space, or only one character long, passes through
 * unchanged. A null value, or a null ToString result, yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

public sealed class StringToQuotedStringConverter : IValueConverter
{
    private const char Quote = '\"';

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return null;
        }
        var text = value.ToString();
        if (text is null)
        {
            return null;
        }
        // Example: my file becomes "my file"; "my file gets only a closing quote; my file" gets
        // only an opening quote; "my file" is left as is.
        if (text.Length > 1 && text.Contains(" "))
        {
            var hasOpeningQuote = text[0] == Quote;
            var hasClosingQuote = text[^1] == Quote;
            if (!hasOpeningQuote || !hasClosingQuote)
            {
                if (!hasOpeningQuote && !hasClosingQuote)
                {
                    text = $"{Quote}{text}{Quote}";
                }
                else if (!hasOpeningQuote)
                {
                    text = $"{Quote}{text}";
                }
                else
                {
                    text = $"{text}{Quote}";
                }
            }
        }
        return text;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
