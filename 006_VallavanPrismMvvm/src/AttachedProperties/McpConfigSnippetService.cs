/*
 * Renders a sequence of typed segments as colored inline text in a TextBlock, one inline per
 * segment, in order. The change callback clears the block, then maps NewLine segments to line
 * breaks and every other segment to a Run whose colors depend on its kind. Only assigning a new
 * value triggers a rebuild, and the sequence is enumerated once per assignment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Vallavan.Prism.Mvvm.ViewModels.Pages;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

public static class McpConfigSnippetService
{
    public static readonly DependencyProperty SegmentsProperty = DependencyProperty.RegisterAttached(
        "Segments",
        typeof(IEnumerable<McpConfigSegment>),
        typeof(McpConfigSnippetService),
        new PropertyMetadata(null, OnSegmentsChanged));

    public static IEnumerable<McpConfigSegment>? GetSegments(DependencyObject obj)
        => (IEnumerable<McpConfigSegment>?)obj.GetValue(SegmentsProperty);

    public static void SetSegments(DependencyObject obj, IEnumerable<McpConfigSegment>? value)
        => obj.SetValue(SegmentsProperty, value);

    private static void OnSegmentsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBlock textBlock)
        {
            return;
        }

        // Cleared before the type check, so assigning null, or a value that is not a segment
        // sequence, leaves the block empty rather than showing stale segments.
        textBlock.Inlines.Clear();
        if (e.NewValue is not IEnumerable<McpConfigSegment> segments)
        {
            return;
        }

        foreach (var segment in segments)
        {
            textBlock.Inlines.Add(segment.Kind == McpConfigSegmentKind.NewLine
                ? new LineBreak()
                : CreateRun(segment));
        }
    }

    private static Run CreateRun(McpConfigSegment segment)
    {
        var run = new Run(segment.Text);
        // Kinds not matched below keep the TextBlock's inherited foreground and weight.
        switch (segment.Kind)
        {
            case McpConfigSegmentKind.EnvelopeKey:
                Foreground(run, "CodeMemberIdentifierBrush");
                run.FontWeight = FontWeights.SemiBold;
                break;
            case McpConfigSegmentKind.ServerKey:
            case McpConfigSegmentKind.PropertyName:
                Foreground(run, "CodeMemberIdentifierBrush");
                break;
            case McpConfigSegmentKind.StringValue:
                Foreground(run, "CodeTextLiteralBrush");
                break;
            case McpConfigSegmentKind.Variable:
                Foreground(run, "AccentTextFillColorPrimaryBrush");
                run.SetResourceReference(TextElement.BackgroundProperty, "SubtleFillColorTertiaryBrush");
                break;
            case McpConfigSegmentKind.Bracket:
            case McpConfigSegmentKind.Punctuation:
                Foreground(run, "CodeDefaultBrush");
                break;
        }

        return run;
    }

    /// <summary>
    /// A resource reference rather than a looked-up brush, so the run picks up a new brush when the
    /// resource under that key is replaced, for example on a theme switch.
    /// </summary>
    private static void Foreground(Run run, string resourceKey)
        => run.SetResourceReference(TextElement.ForegroundProperty, resourceKey);
}
