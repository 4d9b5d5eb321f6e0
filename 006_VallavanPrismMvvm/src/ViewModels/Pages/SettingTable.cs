/*
 * Models a settings table whose rows each fill up to four column cells from a record's head
 * entries or carry one value spanning the whole row. Headers sit in four fixed slots matching the
 * cell indexes, and the rows go to a shared collection base.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
    public sealed class SettingTableRow
    {
        private SettingTableRow(
            string key, IReadOnlyList<SettingScalar?> cells,
            SettingScalar? spanningValue)
        {
            Key = key;
            Cells = cells;
            SpanningValue = spanningValue;
        }

        public string Key { get; }
        // The column values of a row that uses them.
        public IReadOnlyList<SettingScalar?> Cells { get; }
        // A single value standing for the whole row instead of its columns.
        public SettingScalar? SpanningValue { get; }

        internal static SettingTableRow ForRecord(
            string key, List<string> columns, SettingMap record)
        {
            // Four slots whatever the column count; each cell lands at the index of its key in
            // columns, so every head key is expected among the first four columns, and unset slots
            // stay null.
            var cells = new SettingScalar?[4];
            foreach (var entry in record.Head)
            {
                cells[columns.IndexOf(entry.Key)] = (SettingScalar)entry.Value;
            }
            return new SettingTableRow(key, cells, spanningValue: null);
        }

        /// <summary>
        /// All cells stay null, so only the key and spanning value take part in matching.
        /// </summary>
        internal static SettingTableRow ForValue(string key, SettingScalar value)
            => new(key, new SettingScalar?[4],
                spanningValue: value);

        /// <summary>
        /// Null cells and a missing spanning value count as no match.
        /// </summary>
        internal bool Contains(string query) =>
            SettingNode.TextContains(Key, query)
            || Cells.Any(c => c?.Contains(query) ?? false)
            || (SpanningValue?.Contains(query) ?? false);
    }

    public sealed class SettingTable : SettingCollection<SettingTableRow>
    {
        internal SettingTable(
            List<string> columns, List<SettingTableRow> rows,
            int headCount, int collapseThreshold, int omittedCount)
            : base(rows, headCount, collapseThreshold, omittedCount)
        {
            // Slots past the column count stay null, keeping header indexes aligned with row
            // cells.
            var headers = new string[4];
            for (var i = 0; i < columns.Count; i++)
            {
                headers[i] = columns[i];
            }
            Headers = headers;
        }

        public IReadOnlyList<string> Headers { get; }

        /// <summary>
        /// Answers the base collection's per-item query through the row's own text match.
        /// </summary>
        private protected override bool ItemContains(SettingTableRow item, string query)
            => item.Contains(query);
    }
}
