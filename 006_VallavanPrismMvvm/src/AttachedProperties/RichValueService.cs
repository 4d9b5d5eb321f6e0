/*
 * Renders a TextBlock's attached Text as syntax-colored inlines produced by SettingValueFormatter,
 * using the attached FormatMode and PropertyName as well. A change to any of the three triggers a
 * reformat that reads all three. The reformat is deferred until the TextBlock is loaded, so brush
 * lookups can succeed. Long values skip coloring, and a result that is a single unstyled Run is
 * assigned as plain Text instead of inlines.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Vallavan.Prism.Mvvm.Formatting;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Attached properties that set a <see cref="TextBlock"/> to show a value with syntax color highlighting.
/// </summary>
/// <example>
/// <code>
/// &lt;TextBlock
///     attachedProperties:RichValueService.Text="{Binding SettingValue}"
///     attachedProperties:RichValueService.FormatMode="{Binding SettingValueFormatMode}"
///     attachedProperties:RichValueService.PropertyName="{Binding SettingPath}" /&gt;
/// </code>
/// </example>
public static class RichValueService
{
    /// <summary>
    /// Brush keys for nested bracket pairs. Keys with no resource are dropped when the formatter's
    /// brush array is built, so that array may hold fewer than three brushes.
    /// </summary>
    private static readonly string[] BracketPairBrushKeys =
    [
        "CodeBracketPair1Brush",
        "CodeBracketPair2Brush",
        "CodeBracketPair3Brush"
    ];

    private static void OnAnyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (DesignerProperties.GetIsInDesignMode(d))
        {
            return;
        }

        if (d is not TextBlock textBlock)
        {
            return;
        }

        // Removing before adding keeps a single subscription even when several properties change
        // before Loaded, so formatting runs once on load rather than once per change.
        if (!textBlock.IsLoaded)
        {
            // Resources are looked up once the element is loaded
            textBlock.Loaded -= OnTextBlockLoaded;
            textBlock.Loaded += OnTextBlockLoaded;
            return;
        }

        ApplyFormatting(textBlock);
    }

    private static void OnTextBlockLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBlock textBlock)
        {
            return;
        }

        // Unsubscribing makes the handler one-shot; later changes on a loaded block format
        // directly.
        textBlock.Loaded -= OnTextBlockLoaded;
        ApplyFormatting(textBlock);
    }

    private static void ApplyFormatting(TextBlock textBlock)
    {
        var text = GetText(textBlock);
        var mode = GetFormatMode(textBlock);
        var propertyName = GetPropertyName(textBlock);

        // Colorize only small values
        const int maxHighlightedLength = 10_000;
        // Above 10,000 characters the value is shown as plain text, and above 100,000 it is also
        // cut. A 150,000-character value shows its first 100,000 characters followed by "… (50,000
        // more characters)".
        if (text is not null && text.Length > maxHighlightedLength)
        {
            const int maxShownLength = 100_000;
            var preview = text.Length > maxShownLength
                ? $"{text[..maxShownLength]}… ({text.Length - maxShownLength:N0} more characters)"
                : text;

            textBlock.SetCurrentValue(TextBlock.TextProperty, preview);
            return;
        }

        // Brushes are looked up once per formatting pass and passed as values. A missing key
        // yields null for that brush, and a later resource change takes effect only on the next
        // reformat.
        var resources = new FormatResources(
            accentBrush: textBlock.TryFindResource("CodeDefaultBrush") as Brush,
            mutedBrush: textBlock.TryFindResource("TextFillColorDisabledBrush") as Brush,
            varNameBrush: textBlock.TryFindResource("CodeMemberIdentifierBrush") as Brush,
            stringBrush: textBlock.TryFindResource("CodeTextLiteralBrush") as Brush,
            jsonKeyBrush: textBlock.TryFindResource("CodeMemberIdentifierBrush") as Brush,
            jsonStringBrush: textBlock.TryFindResource("CodeTextLiteralBrush") as Brush,
            jsonNumberBrush: textBlock.TryFindResource("CodeNumericLiteralBrush") as Brush,
            jsonKeywordBrush: textBlock.TryFindResource("CodeBooleanLiteralBrush") as Brush,
            jsonPunctuationBrush: textBlock.TryFindResource("CodeDefaultBrush") as Brush,
            jsonBracketBrush: textBlock.TryFindResource("CodeDefaultBrush") as Brush,
            jsonBracketPairBrushes: BracketPairBrushKeys
                .Select(key => textBlock.TryFindResource(key) as Brush)
                .OfType<Brush>()
                .ToArray(),
            codeFontFamily: textBlock.TryFindResource("CodeFontFamily") as FontFamily);

        var inlines = SettingValueFormatter.FormatValue(text, mode, propertyName, resources);
        // A single Run carrying no local value other than its text has no styling to show, so
        // setting Text directly avoids building an inline collection.
        if (inlines is { Count: 1 } && inlines[0] is Run { } run && IsPlain(run))
        {
            textBlock.SetCurrentValue(TextBlock.TextProperty, run.Text);
            return;
        }

        textBlock.Inlines.Clear();
        foreach (var inline in inlines)
        {
            inline.Style = null;
            textBlock.Inlines.Add(inline);
        }
    }

    private static bool IsPlain(Run run)
    {
        // Walks every locally set property on the run. Any entry other than Text, such as a
        // foreground or font, means the run is styled.
        var enumerator = run.GetLocalValueEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Property != Run.TextProperty)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Field initializers run in declaration order, so the bracket key array above is set before
    /// these registrations. All three properties share OnAnyPropertyChanged.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.RegisterAttached(
            "Text", typeof(string), typeof(RichValueService),
            new PropertyMetadata(null, OnAnyPropertyChanged));

    public static readonly DependencyProperty FormatModeProperty =
        DependencyProperty.RegisterAttached(
            "FormatMode", typeof(RichFormatMode), typeof(RichValueService),
            new PropertyMetadata(RichFormatMode.None, OnAnyPropertyChanged));

    public static readonly DependencyProperty PropertyNameProperty =
        DependencyProperty.RegisterAttached(
            "PropertyName", typeof(string), typeof(RichValueService),
            new PropertyMetadata(null, OnAnyPropertyChanged));

    public static string? GetText(DependencyObject obj) => (string?)obj.GetValue(TextProperty);

    public static void SetText(DependencyObject obj, string? value) => obj.SetValue(TextProperty, value);

    public static RichFormatMode GetFormatMode(DependencyObject obj) => (RichFormatMode)obj.GetValue(FormatModeProperty);

    public static void SetFormatMode(DependencyObject obj, RichFormatMode value) => obj.SetValue(FormatModeProperty, value);

    public static string? GetPropertyName(DependencyObject obj) => (string?)obj.GetValue(PropertyNameProperty);

    public static void SetPropertyName(DependencyObject obj, string? value) => obj.SetValue(PropertyNameProperty, value);
}
