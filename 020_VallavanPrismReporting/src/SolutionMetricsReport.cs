/*
 * Builds an Excel workbook from a symbol index in one pass over its object symbols. Each symbol
 * becomes one row on the Objects sheet and is also tallied into per-app, per-type counts. The
 * Metrics sheet is written only after that pass, once the full set of types is known, with one
 * column per type and a total. Progress is reported once per symbol and completed after the
 * workbook is saved to Options.FileName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// The solution's metrics as an Excel workbook: a "Metrics" sheet with the object count of
    /// each object type for each app (and a total per app), and an "Objects" sheet listing every
    /// object with its app, type, id, name and whether it comes from a source file.
    /// </summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class SolutionMetricsReport
    {
        /// <summary>
        /// Inputs for saveExcelFile: the path to save to, the index to read, and the sink that
        /// receives progress reports.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Options
        {
            internal readonly string fileName;
            internal readonly WorkspaceSymbolIndex symbols;
            internal readonly IProgress<ProgressInfo> progress;

            public Options(string fileName, WorkspaceSymbolIndex symbols, IProgress<ProgressInfo> progress)
            {
                this.fileName = fileName;
                this.symbols = symbols;
                this.progress = progress;
            }

            public string FileName => fileName;
            public WorkspaceSymbolIndex Symbols => symbols;
            public IProgress<ProgressInfo> Progress => progress;
        }

        public static void saveExcelFile(Options options)
        {
            WorkspaceSymbolIndex symbols = options.Symbols;
            ObservableProgressInfo progress = new ObservableProgressInfo();
            progress.Progress = options.Progress;
            // The total matches the loop below, which calls Increment exactly once per object
            // symbol, skipped or not.
            progress.SetTotal((uint)symbols.ObjectCount);
            using XLWorkbook workbook = new XLWorkbook();
            IXLWorksheet metrics = workbook.Worksheets.Add("Metrics");
            IXLWorksheet objects = workbook.Worksheets.Add("Objects");
            string[] objectColumns = { "App", "Publisher", "Version", "ObjectType", "ObjectId", "ObjectName", "Source" };
            for (int c = 0; c < objectColumns.Length; c++)
                objects.Cell(1, c + 1).Value = objectColumns[c];
            // counts[module][object type]
            SortedDictionary<string, SortedDictionary<string, int>> counts = new SortedDictionary<string, SortedDictionary<string, int>>(StringComparer.Ordinal);
            // Ordinal sorting fixes both the order of the app rows and the order of the type
            // columns, so uppercase names sort ahead of lowercase ones.
            SortedSet<string> types = new SortedSet<string>(StringComparer.Ordinal);
            int row = 2;
            foreach (int symbol in symbols.ObjectSymbols)
            {
                progress.Increment();
                FSharpOption<Module> module = symbols.TryGetModule(symbols.ModuleId(symbol));
                // When the module is not found, the module id's text stands in for the name.
                // Counts are keyed by this string, so modules that share a name also share one
                // Metrics row.
                string app = module != null ? module.Value.Name : symbols.ModuleId(symbol).ToString();
                string type = symbols.Type(symbol).ToString();
                FSharpValueOption<int> id = symbols.Id(symbol);
                objects.Cell(row, 1).Value = app;
                objects.Cell(row, 2).Value = module != null ? module.Value.Publisher : "";
                objects.Cell(row, 3).Value = module != null ? module.Value.Version : "";
                objects.Cell(row, 4).Value = type;
                // An object without an id leaves the ObjectId cell empty rather than holding a
                // zero.
                if (id.IsSome)
                    objects.Cell(row, 5).Value = id.Item;
                objects.Cell(row, 6).Value = symbols.UnqualifiedNameString(symbol);
                // TRUE only when the index returns a source object for the symbol.
                objects.Cell(row, 7).Value = symbols.TryAlObject(symbol) != null;
                row++;
                if (!counts.TryGetValue(app, out SortedDictionary<string, int> byType))
                    counts[app] = byType = new SortedDictionary<string, int>(StringComparer.Ordinal);
                // GetValueOrDefault yields 0 for a type not yet seen in this app, so the first
                // object of that type stores 1.
                byType[type] = byType.GetValueOrDefault(type) + 1;
                types.Add(type);
            }
            string[] typeColumns = types.ToArray();
            metrics.Cell(1, 1).Value = "App";
            for (int c = 0; c < typeColumns.Length; c++)
                metrics.Cell(1, c + 2).Value = typeColumns[c];
            // Total follows the last type column. With 3 types, App is in column 1, the types fill
            // columns 2 to 4, and Total goes in column 5.
            metrics.Cell(1, typeColumns.Length + 2).Value = "Total";
            row = 2;
            foreach (KeyValuePair<string, SortedDictionary<string, int>> app in counts)
            {
                metrics.Cell(row, 1).Value = app.Key;
                for (int c = 0; c < typeColumns.Length; c++)
                    metrics.Cell(row, c + 2).Value = app.Value.GetValueOrDefault(typeColumns[c]);
                // This equals the app's number of rows on the Objects sheet, because each symbol
                // added exactly one to one of its type counts.
                metrics.Cell(row, typeColumns.Length + 2).Value = app.Value.Values.Sum();
                row++;
            }
            // Sizing runs after every cell is written, so each width fits the longest value in its
            // column.
            metrics.Columns().AdjustToContents();
            objects.Columns().AdjustToContents();
            workbook.SaveAs(options.FileName);
            // Reached only after SaveAs returns; the workbook is disposed when control leaves the
            // using scope.
            progress.Complete();
        }
    }
}
