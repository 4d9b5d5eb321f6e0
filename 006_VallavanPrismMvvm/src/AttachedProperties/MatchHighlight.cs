/*
 * Splits a TextBlock's text into Runs so the characters at the listed indices show semi-bold. Text
 * and Positions share one change callback. That callback reads both current values and rebuilds
 * the inlines from scratch, so the two can be set in either order and the latest state wins.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Bolds the characters of a <see cref="TextBlock"/> at the given indices.
/// </summary>
public static class MatchHighlight
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached(
        "Text", typeof(string), typeof(MatchHighlight),
        new PropertyMetadata(null, OnChanged));

    public static readonly DependencyProperty PositionsProperty = DependencyProperty.RegisterAttached(
        "Positions", typeof(IReadOnlyList<int>), typeof(MatchHighlight),
        new PropertyMetadata(null, OnChanged));

    public static string? GetText(DependencyObject d) => (string?)d.GetValue(TextProperty);

    public static void SetText(DependencyObject d, string? value) => d.SetValue(TextProperty, value);

    public static IReadOnlyList<int>? GetPositions(DependencyObject d) => (IReadOnlyList<int>?)d.GetValue(PositionsProperty);

    public static void SetPositions(DependencyObject d, IReadOnlyList<int>? value) => d.SetValue(PositionsProperty, value);

    private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBlock block)
        {
            return;
        }

        var text = GetText(block) ?? "";
        // A set gives constant-time lookups and drops duplicate indices; indices below zero or
        // past the end never match any character, so they have no effect.
        var positions = new HashSet<int>(GetPositions(block) ?? []);

        block.Inlines.Clear();
        if (text.Length == 0)
        {
            return;
        }

        /* Batch consecutive runs of the same highlight state into one Run — a handful of inlines per
           name instead of one per character. */
        var runStart = 0;
        // The loop runs up to i == Length so the final run is flushed. For "abcd" with positions
        // {1,2}: "a" plain is emitted at i=1, "bc" semi-bold at i=3, and "d" plain at i=4.
        for (var i = 1; i <= text.Length; i++)
        {
            if (i < text.Length && positions.Contains(i) == positions.Contains(runStart))
            {
                continue;
            }

            var run = new Run(text[runStart..i]);
            if (positions.Contains(runStart))
            {
                run.FontWeight = FontWeights.SemiBold;
            }

            block.Inlines.Add(run);
            runStart = i;
        }
    }
}
