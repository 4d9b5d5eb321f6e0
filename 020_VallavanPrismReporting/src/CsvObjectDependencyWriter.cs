/*
 * Gathers object dependency triples during a report run and writes them as one CSV table only when
 * WriteTrailer is called. WriteHeader empties the collected rows, so a header must come before
 * each report's dependencies. Each dependency becomes seven text columns through the
 * DependencyComparers helpers and is kept in a SortedSet. The set orders the rows by
 * CsvObjectDependency's comparison and drops any row that compares equal to one already held.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CsvHelper;
using Reporting.Internals;
using Vallavan.Basis.Graph;
using Vallavan.Index;
using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Collects the object dependencies and writes them as CSV when the trailer comes: a header
    /// record, then each distinct dependency once, in the rows' order.
    /// </summary>
    public sealed class CsvObjectDependencyWriter : IObjectDependencyWriter
    {
        internal readonly TextWriter output;
        internal readonly WorkspaceSymbolIndex symbols;
        /// <summary>
        /// SortedSet.Add ignores an element that its comparer finds equal to one already present,
        /// so a dependency reported twice is written once.
        /// </summary>
        internal readonly SortedSet<CsvObjectDependency> rows = new SortedSet<CsvObjectDependency>();

        public CsvObjectDependencyWriter(TextWriter output, WorkspaceSymbolIndex symbols)
        {
            this.output = output;
            this.symbols = symbols;
        }

        /// <summary>
        /// Clearing here lets one writer be reused for another report without carrying over the
        /// previous report's rows.
        /// </summary>
        public void WriteHeader(PrismReportHeader header) => rows.Clear();

        /// <summary>
        /// The source and target are resolved in the same way, type, namespace and name, and the
        /// dependency kind sits between them, matching the column order used in WriteTrailer.
        /// </summary>
        public void WriteObjectDependency(Triple<ObjectGraphNode, ObjectDependencyKind> p)
        {
            ObjectGraphNode source = p.Subject;
            ObjectGraphNode target = p.Object;
            rows.Add(new CsvObjectDependency(
                DependencyComparers.ResolveObjectReference(this, source).Type.ToString(), DependencyComparers.ResolveNamespaceName(this, source), DependencyComparers.ResolveNodeName(this, source),
                p.Property.ToString(),
                DependencyComparers.ResolveObjectReference(this, target).Type.ToString(), DependencyComparers.ResolveNamespaceName(this, target), DependencyComparers.ResolveNodeName(this, target)));
        }

        /// <summary>
        /// leaveOpen keeps the caller's TextWriter open after the CsvWriter is disposed. The seven
        /// column names are written first, in the same order as each row's fields.
        /// </summary>
        public void WriteTrailer()
        {
            using CsvWriter csv = new CsvWriter(output, CultureInfo.InvariantCulture, leaveOpen: true);
            foreach (string column in new[] { "SourceObjectType", "SourceNamespace", "SourceObjectName", "DependencyKind", "TargetObjectType", "TargetNamespace", "TargetObjectName" })
                csv.WriteField(column);
            csv.NextRecord();
            foreach (CsvObjectDependency row in rows)
            {
                csv.WriteField(row.sourceObjectType);
                csv.WriteField(row.sourceObjectNamespace);
                csv.WriteField(row.sourceObjectName);
                csv.WriteField(row.dependencyKind);
                csv.WriteField(row.targetObjectType);
                csv.WriteField(row.targetObjectNamespace);
                csv.WriteField(row.targetObjectName);
                csv.NextRecord();
            }
            // Flushing before disposal pushes the buffered records into the caller's TextWriter,
            // which stays open.
            csv.Flush();
        }
    }
}
