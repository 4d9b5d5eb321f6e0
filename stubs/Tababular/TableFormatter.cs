// Stand-in for the Tababular package (not served here): formats objects as an aligned text table,
// written from the callers. Each public readable instance property is a column, in the order the
// properties are first met over the items' runtime types; each item is a row. Cells hold the value's
// text (empty for null), left-aligned; a text with line breaks spans several lines of its row.
//
//   +------+-------+
//   | Name | Count |
//   +------+-------+
//   | a    | 1     |
//   +------+-------+
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Tababular;

public class TableFormatter
{
    private const int MinColumnWidth = 3;

    private readonly Hints hints;

    public TableFormatter(Hints hints = null)
    {
        this.hints = hints ?? new Hints();
    }

    /// <summary>The table of the items, one line per row line, each ending with a line break; empty when there are no items.</summary>
    public string FormatObjects<T>(IEnumerable<T> objects)
    {
        var items = objects.Where(o => o is not null).Cast<object>().ToList();
        if (items.Count == 0)
        {
            return "";
        }

        var columns = new List<string>();
        var getters = new Dictionary<(Type, string), PropertyInfo>();
        foreach (var type in items.Select(o => o.GetType()).Distinct())
        {
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (!columns.Contains(property.Name))
                {
                    columns.Add(property.Name);
                }
                getters[(type, property.Name)] = property;
            }
        }

        var rows = items
            .Select(item => columns
                .Select(column => getters.TryGetValue((item.GetType(), column), out var property)
                    ? CellText(property.GetValue(item))
                    : "")
                .ToArray())
            .ToList();

        var widths = columns
            .Select((column, i) => rows.Select(row => LongestLine(row[i])).Prepend(column.Length).Max())
            .ToArray();
        FitToWidth(widths);

        var sb = new StringBuilder();
        var border = "+" + string.Join("+", widths.Select(w => new string('-', w + 2))) + "+";
        sb.Append(border).Append(Environment.NewLine);
        AppendRow(sb, columns.ToArray(), widths);
        sb.Append(border).Append(Environment.NewLine);
        foreach (var row in rows)
        {
            AppendRow(sb, row, widths);
        }
        sb.Append(border).Append(Environment.NewLine);
        return sb.ToString();
    }

    private static string CellText(object value) => value switch
    {
        null => "",
        string s => s,
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        IEnumerable e => string.Join(", ", e.Cast<object>().Select(CellText)),
        _ => value.ToString() ?? "",
    };

    private static string[] Lines(string text) => text.Replace("\r\n", "\n").Split('\n');

    private static int LongestLine(string text) => Lines(text).Max(line => line.Length);

    /// <summary>Narrows the widest columns, one character at a time, until the table fits the hinted width or no column can narrow further.</summary>
    private void FitToWidth(int[] widths)
    {
        if (hints.MaxTableWidth is not int maxWidth)
        {
            return;
        }
        int TableWidth() => widths.Sum() + 3 * widths.Length + 1;
        while (TableWidth() > maxWidth)
        {
            var widest = Array.IndexOf(widths, widths.Max());
            if (widths[widest] <= MinColumnWidth)
            {
                return;
            }
            widths[widest]--;
        }
    }

    private static void AppendRow(StringBuilder sb, string[] cells, int[] widths)
    {
        var cellLines = cells.Select((cell, i) => Wrap(cell, widths[i])).ToArray();
        var height = cellLines.Max(lines => lines.Count);
        for (var line = 0; line < height; line++)
        {
            sb.Append('|');
            for (var i = 0; i < cells.Length; i++)
            {
                var text = line < cellLines[i].Count ? cellLines[i][line] : "";
                sb.Append(' ').Append(text.PadRight(widths[i])).Append(" |");
            }
            sb.Append(Environment.NewLine);
        }
    }

    /// <summary>Breaks each line of the text at spaces to fit the width; a word longer than the width is cut.</summary>
    private static List<string> Wrap(string text, int width)
    {
        var result = new List<string>();
        foreach (var line in Lines(text))
        {
            var rest = line;
            while (rest.Length > width)
            {
                var cut = rest.LastIndexOf(' ', width);
                if (cut <= 0)
                {
                    result.Add(rest.Substring(0, width));
                    rest = rest.Substring(width);
                }
                else
                {
                    result.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut + 1);
                }
            }
            result.Add(rest);
        }
        return result;
    }
}
