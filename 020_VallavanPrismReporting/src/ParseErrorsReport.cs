/*
 * Writes a plain-text report of compilation units that failed, either because parsing produced an
 * error value or because the symbol index recorded an error for the file's path. saveTextFileAsync
 * takes an Options bundle holding the output path, the workspace symbol index and a progress sink.
 * It writes a header with the index's error count, then one dashed block per failing file with its
 * module, path and the lines from describeError. All work sits inside a delayed F# async, so the
 * file is not opened until the async is started.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.ALParser.Common;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    public static class ParseErrorsReport
    {
        /// <summary>
        /// Equality compares the path by ordinal string equality and the index and sink by their
        /// default comparers; GetHashCode combines the same three fields, so equal instances hash
        /// alike.
        /// </summary>
        [Serializable]
        public sealed class Options : IEquatable<Options>
        {
            internal string reportPath;
            internal WorkspaceSymbolIndex symbolIndex;
            internal IProgress<ProgressInfo> progressSink;

            public Options(string fileName, WorkspaceSymbolIndex symbols, IProgress<ProgressInfo> progress)
            {
                reportPath = fileName;
                symbolIndex = symbols;
                progressSink = progress;
            }

            public string FileName => reportPath;
            public WorkspaceSymbolIndex Symbols => symbolIndex;
            public IProgress<ProgressInfo> Progress => progressSink;

            public bool Equals(Options other)
            {
                if (other == null)
                    return false;
                return string.Equals(reportPath, other.reportPath)
                    && EqualityComparer<WorkspaceSymbolIndex>.Default.Equals(symbolIndex, other.symbolIndex)
                    && EqualityComparer<IProgress<ProgressInfo>>.Default.Equals(progressSink, other.progressSink);
            }

            public override bool Equals(object obj)
            {
                return obj is Options other && Equals(other);
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(reportPath, symbolIndex, progressSink);
            }
        }

        /// <summary>
        /// An AlParseException with no parse errors yields an empty list, so its block gets no
        /// message lines.
        /// </summary>
        public static FSharpList<string> describeError(Exception error)
        {
            if (error is AlParseException parseEx)
                return ListModule.OfSeq(parseEx.ParseErrors
                    .Select(e => e.LongMessage(e.ShortMessage())));
            return FSharpList<string>.Cons(error.GetType().Name + ": " + error.Message, FSharpList<string>.Empty);
        }

        public static FSharpAsync<Unit> saveTextFileAsync(Options options)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ =>
            {
                var progress = new ObservableProgressInfo { Progress = options.Progress };
                using var output = new StreamWriter(options.FileName);

                // Choose is lazy, so the index is queried file by file only as the loop
                // enumerates. A parse failure takes precedence, and the index error is looked up
                // only for units that parsed.
                var parseErrors =
                    SeqModule.Choose(
                        FuncConvert.FromFunc<CompilationUnitFile, FSharpOption<Tuple<CompilationUnitFile, Exception>>>(cuf =>
                        {
                            if (cuf.CompilationUnit.IsError)
                                return FSharpOption<Tuple<CompilationUnitFile, Exception>>.Some(Tuple.Create(cuf, cuf.CompilationUnit.ErrorValue));
                            // A non-null result means the index recorded an error for this path.
                            var indexError = options.Symbols.TryGetIndexFileError(cuf.Filestamp.Path);
                            return indexError != null ? FSharpOption<Tuple<CompilationUnitFile, Exception>>.Some(Tuple.Create(cuf, indexError.Value)) : FSharpOption<Tuple<CompilationUnitFile, Exception>>.None;
                        }),
                        options.Symbols.CompilationUnitFiles);

                int count = options.Symbols.CompilationUnitErrorCount;

                output.WriteLine("Total error count: " + count.ToString(CultureInfo.InvariantCulture));
                output.WriteLine();

                foreach (var (cuf, ex) in parseErrors)
                {
                    // Advances progress once per reported file, before its block is written.
                    progress.Step("x");
                    output.WriteLine("--------------------------------------------------------------------------------");
                    // When the index has no module for the id, the raw id is written, formatted
                    // with the invariant culture.
                    var module = options.Symbols.TryGetModule(cuf.ModuleId);
                    if (module != null)
                        output.WriteLine("Module: " + module.Value.Name);
                    else
                        output.WriteLine("Module: " + cuf.ModuleId.ToString(null, CultureInfo.InvariantCulture));
                    // Uses invariant formatting when the path is IFormattable and plain ToString
                    // otherwise; a null result is written as an empty string.
                    output.WriteLine("FilePath: " + (((object)cuf.Filestamp.Path is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : cuf.Filestamp.Path.ToString()) ?? ""));

                    foreach (string line in describeError(ex))
                    {
                        output.WriteLine(line);
                    }

                    // Flushing after each block keeps finished entries on disk if a later file
                    // throws.
                    output.Flush();
                }

                output.Close();

                // Zero completes the async with unit once the writer is closed.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
        }
    }
}
