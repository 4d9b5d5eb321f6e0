/*
 * Finds the workspace objects that come from source files and that no other object depends on, and
 * writes them as tab-separated lines. referencedObjects scans the object graph once into a set of
 * target symbols. CsvFileSave runs when the async workflow returned by saveCsvFileAsync is
 * started. It walks every object symbol, skips the referenced ones and those without a source
 * object, writes the rest, and reports progress for each symbol.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.Index;
using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// The objects of the workspace's own source files that no other object references (no
    /// dependency of the object graph points at them from another object), as a tab-separated
    /// file: module, object type, id and name, in index order.
    /// </summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class UnreferencedObjectsReport
    {
        /// <summary>
        /// Output path, symbol index and progress sink, read by CsvFileSave only when the workflow
        /// actually runs.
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

        /// <summary>
        /// The object symbols that a dependency of another object points at.
        /// </summary>
        internal static HashSet<int> referencedObjects(WorkspaceSymbolIndex symbols)
        {
            HashSet<int> referenced = new HashSet<int>();
            // With dependencies A to B and B to B, only the first adds B; a dependency from a
            // symbol to itself adds nothing. A subject that is not a symbolic node still counts as
            // a reference to its target.
            foreach (Triple<ObjectGraphNode, ObjectDependencyKind> dependency in symbols.ObjectGraph.GeneralizedTriples)
            {
                if (dependency.Object is ObjectGraphNode.Symbolic target
                    && !(dependency.Subject is ObjectGraphNode.Symbolic source && source.Item == target.Item))
                    referenced.Add(target.Item);
            }
            return referenced;
        }

        /// <summary>
        /// Delay defers the whole body, so calling this only builds the workflow. The file is
        /// written each time the returned async is started.
        /// </summary>
        public static FSharpAsync<Unit> saveCsvFileAsync(Options options) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CsvFileSave(options));

        [Serializable]
        internal sealed class CsvFileSave : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Options options;

            internal CsvFileSave(Options options)
            {
                this.options = options;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                WorkspaceSymbolIndex symbols = options.Symbols;
                ObservableProgressInfo progress = new ObservableProgressInfo();
                progress.Progress = options.Progress;
                // Built once before the loop, so each later membership test is a set lookup
                // instead of a fresh graph scan.
                HashSet<int> referenced = referencedObjects(symbols);
                // Every object increments progress, including the skipped ones, so the count
                // reaches ObjectCount.
                progress.SetTotal((uint)symbols.ObjectCount);
                // false overwrites any existing file, and UTF8Encoding(false) writes no byte-order
                // mark.
                using (StreamWriter output = new StreamWriter(options.FileName, false, new UTF8Encoding(false)))
                {
                    output.WriteLine("ObjectModule\tObjectType\tObjectId\tObjectName");
                    foreach (int symbol in symbols.ObjectSymbols)
                    {
                        progress.Increment();
                        // Objects referenced by another object, and objects with no source object,
                        // produce no line.
                        if (referenced.Contains(symbol) || symbols.TryAlObject(symbol) == null)
                            continue;
                        FSharpValueOption<int> id = symbols.Id(symbol);
                        output.Write(NameResolutionData.moduleName(symbols, symbols.ModuleId(symbol)));
                        output.Write('\t');
                        output.Write(symbols.Type(symbol).ToString());
                        output.Write('\t');
                        // The invariant culture keeps the id free of locale-specific formatting.
                        // An object with no id gets an empty field between its tabs.
                        output.Write(id.IsSome ? id.Item.ToString(CultureInfo.InvariantCulture) : "");
                        output.Write('\t');
                        output.Write(symbols.UnqualifiedNameString(symbol));
                        output.WriteLine();
                    }
                }
                progress.Complete();
                // All the work above has already run synchronously inside Invoke; Zero only
                // supplies the unit result of the workflow.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}
