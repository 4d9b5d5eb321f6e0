/*
 * Builds indented multi-line text. The current nesting level sets a prefix of spaces, which the
 * first Append on each line writes once. Start and Stop move the level up and down, Scope pairs
 * them around an action, and AppendTable writes a formatted table one indented line at a time.
 * ToString returns the text built so far.
 */
using System;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
public sealed class PrettyTextBuilder
{
    internal StringBuilder stringBuilder;

    internal PrettyTextBuilderOptions options;

    /// <summary>
    /// Begins at the options' starting level. If Stop calls outnumber Start calls enough to push it
    /// below zero, PadLeft receives a negative width and throws.
    /// </summary>
    internal int level;

    /// <summary>
    /// Cached spaces for the current level, rebuilt only when the level changes.
    /// </summary>
    internal string levelText;

    /// <summary>
    /// True once the current line has received its prefix, meaning the line has begun but not yet
    /// ended.
    /// </summary>
    internal bool hasIndented;

    /// <summary>An empty builder; without options, indentation 4 from level 0.</summary>
    public PrettyTextBuilder(FSharpOption<PrettyTextBuilderOptions> options)
    {
        this.options = options?.Value ?? PrettyTextBuilderOptions.Default;
        stringBuilder = new StringBuilder();
        updateLevel(this.options.startingLevel);
    }

    public int Length => stringBuilder.Length;

    public void Start()
    {
        PrettyTextBuilder prettyTextBuilder = this;
        prettyTextBuilder.updateLevel(1);
        // Ends a line that is already in progress so content after Start begins on a fresh line at
        // the deeper level. The partial line keeps the indentation it already has.
        if (hasIndented)
        {
            prettyTextBuilder.AppendLine();
        }
    }

    public void Scope(FSharpFunc<Unit, Unit> action, [OptionalArgument] FSharpOption<string> label)
    {
        PrettyTextBuilder prettyTextBuilder = this;
        if (label != null)
        {
            Start(label.Value);
        }
        else
        {
            prettyTextBuilder.Start();
        }
        // No try/finally surrounds the action, so if it throws, Stop is skipped and the level
        // stays raised.
        action.Invoke(null);
        Stop();
    }

    public void Scope(string label, FSharpFunc<Unit, Unit> action) => Scope(action, FSharpOption<string>.Some(label));

    public void Start(string label)
    {
        PrettyTextBuilder prettyTextBuilder = this;
        // The label is written at the outer level before indenting, so the scope's content appears
        // beneath it one step further in.
        prettyTextBuilder.AppendLine(label);
        prettyTextBuilder.updateLevel(1);
    }

    public void Stop()
    {
        PrettyTextBuilder prettyTextBuilder = this;
        prettyTextBuilder.updateLevel(-1);
        if (hasIndented)
        {
            prettyTextBuilder.AppendLine();
        }
    }

    public void AppendLine()
    {
        stringBuilder.AppendLine();
        hasIndented = false;
    }

    public void AppendLine(string text)
    {
        PrettyTextBuilder prettyTextBuilder = this;
        prettyTextBuilder.Append(text);
        stringBuilder.AppendLine();
        hasIndented = false;
    }

    public void Append(string text)
    {
        if (!hasIndented)
        {
            stringBuilder.Append(levelText);
            hasIndented = true;
        }
        stringBuilder.Append(text);
    }

    public void AppendTable<T>(System.Collections.Generic.IEnumerable<T> items,
        [OptionalArgument] FSharpOption<int> maxTableWidth)
    {
        var prettyTextBuilder = this;
        var hints = new Tababular.Hints();
        if (maxTableWidth != null)
        {
            var value = maxTableWidth.Value;
            hints.MaxTableWidth = value;
        }

        var tableFormatter = new Tababular.TableFormatter(hints);
        var text = tableFormatter.FormatObjects(items);
        // Each table line goes through AppendLine separately so that each one gets the current
        // prefix.
        var array = Typex_String.SplitLines(text);
        var num = 0;
        while (num < array.Length)
        {
            var text2 = array[num];
            prettyTextBuilder.AppendLine(text2);
            num++;
        }
    }

    public override string ToString()
    {
        return stringBuilder.ToString();
    }

    internal void updateLevel(int delta)
    {
        level = level + delta;
        // With indentation 4, level 2 gives eight spaces and level 0 gives an empty prefix.
        levelText = "".PadLeft(level * options.indentation);
    }
}
