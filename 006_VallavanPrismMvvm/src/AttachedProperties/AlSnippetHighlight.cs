using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Paints an AL source snippet in a TextBlock. The compiler classifies the whole snippet in one go
/// (LexicalColoring over the full text), and the spans are played back as Run/LineBreak inlines with the
/// code styles the theme defines. Spans from the caller are applied after the lexical pass and win their
/// range, because each character carries a single style.
/// </summary>
public static class AlSnippetHighlight
{
    /// <summary>
    /// The attached property is registered under the name "Text", derived by trimming "Property"
    /// from the field name.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.RegisterAttached(nameof(TextProperty).Replace("Property", ""),
            typeof(string), typeof(AlSnippetHighlight), new PropertyMetadata(null, OnChanged));

    public static readonly DependencyProperty SpansProperty =
        DependencyProperty.RegisterAttached(nameof(SpansProperty).Replace("Property", ""),
            typeof(IReadOnlyList<SnippetStyleSpan>), typeof(AlSnippetHighlight),
            new PropertyMetadata(null, OnChanged));

    public static string GetText(DependencyObject d) => (string)d.GetValue(TextProperty);
    public static void SetText(DependencyObject d, string value) => d.SetValue(TextProperty, value);

    public static IReadOnlyList<SnippetStyleSpan>? GetSpans(DependencyObject d) =>
        (IReadOnlyList<SnippetStyleSpan>?)d.GetValue(SpansProperty);
    public static void SetSpans(DependencyObject d, IReadOnlyList<SnippetStyleSpan>? value) =>
        d.SetValue(SpansProperty, value);

    private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Only a TextBlock is painted. A null Text renders as empty, which clears the inlines.
        if (d is TextBlock block)
            Render(block, GetText(block) ?? "", GetSpans(block));
    }

    private static void Render(TextBlock block, string text, IReadOnlyList<SnippetStyleSpan>? spans)
    {
        // Offset of each line's first character, to turn the (line, column) spans into text indices.
        var lineStarts = new List<int> { 0 };
        for (var i = 0; i < text.Length; i++)
            if (text[i] == '\n')
                lineStarts.Add(i + 1);

        // One style key per character; characters no span covers keep the plain code style.
        var styles = new string[text.Length];

        // Spans are clipped to their own line. The line's end stops before its '\n', so no style
        // reaches the break. Example: for "ab\ncd", lineStarts is {0, 3}; a span at line 1, column
        // 0, length 5 starts at 3 and ends at min(8, 5) = 5. Lines outside the text are skipped.
        void Paint(int line, int column, int length, string style)
        {
            if (line < 0 || line >= lineStarts.Count)
                return;
            var start = lineStarts[line] + column;
            var lineEnd = line + 1 < lineStarts.Count ? lineStarts[line + 1] - 1 : text.Length;
            var end = Math.Min(start + length, lineEnd);
            for (var i = start; i < end; i++)
                styles[i] = style;
        }

        // Order matters: plain fill, then lexical kinds, then caller spans. Each later pass
        // overwrites the earlier ones where they overlap.
        Array.Fill(styles, CodeStyles.Key(CodeKind.Default));
        foreach (var span in LexicalColoring.ofText(text))
            Paint(span.Line, span.Column, span.Length, CodeStyles.Key(span.Kind));
        if (spans is not null)
            foreach (var span in spans)
                Paint(span.Line, span.Column, span.Length, span.StyleKey);

        block.Inlines.Clear();
        // Each run holds the longest stretch of one style. A '\n' becomes a LineBreak, and a '\r'
        // is dropped rather than emitted as text.
        var i2 = 0;
        while (i2 < text.Length)
        {
            if (text[i2] == '\n')
            {
                block.Inlines.Add(new LineBreak());
                i2++;
                continue;
            }
            var start = i2;
            while (i2 < text.Length && text[i2] != '\n' && text[i2] != '\r' &&
                   styles[i2] == styles[start])
                i2++;
            // The guard is false when the stretch starts at a '\r', so no empty Run is added.
            if (i2 > start)
            {
                var run = new Run(text[start..i2]);
                // This is a resource reference rather than a lookup, so the runs follow theme
                // changes without a re-render.
                run.SetResourceReference(System.Windows.FrameworkContentElement.StyleProperty,
                    styles[start]);
                // The run copies the block's font size, so a theme style cannot change the size of
                // a snippet.
                run.FontSize = block.FontSize;
                block.Inlines.Add(run);
            }
            if (i2 < text.Length && text[i2] == '\r')
                i2++;
        }
    }
}
