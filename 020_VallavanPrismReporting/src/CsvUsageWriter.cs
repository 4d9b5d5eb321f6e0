/*
 * Streams the declaration usages report to a CSV writer owned by the caller, one record per source
 * site. Targets arrive as nested start calls, and the class keeps a single mutable UsageData. Each
 * start call overwrites the target part, and each source site overwrites the source part and is
 * written at once. The stop calls do nothing, so every row carries the most recently started
 * target object and declaration.
 */
using System.Globalization;
using CsvHelper;
using Vallavan.Semantics;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Writes the declaration usages report as CSV: a header record of UsageData's column names,
    /// then one record per usage site, carrying the target object and declaration that were
    /// started last.
    /// </summary>
    public sealed class CsvUsageWriter : IUsageWriter
    {
        /// <summary>
        /// Must stay in step with fields: both list the same 19 columns in the same order, or
        /// values land under the wrong header.
        /// </summary>
        internal static readonly string[] columns =
        {
            "TargetObjectType", "TargetObjectId", "TargetObjectName", "TargetDeclRefType", "TargetDataType", "TargetEvent", "TargetDeclRefTypeReason",
            "TargetId", "TargetIdKey", "SourceObjectType", "SourceObjectName", "SourceType", "SourceId", "SourceIdKey", "Source2Id", "Source2IdKey",
            "SourceLineNo", "SourceDocLineNo", "SourceNamespace",
        };

        internal readonly CsvWriter csv;
        internal readonly UsageData usage = UsageData.CreateEmptyRecord();

        public CsvUsageWriter(CsvWriter csv) => this.csv = csv;

        /// <summary>The row's values in column order; numbers in the invariant culture.</summary>
        internal static string[] fields(UsageData u)
        {
            // A null number stays null, and WriteRecord writes it as an empty field; the value
            // 50000 becomes "50000" whatever the current culture is.
            static string n(int? value) => value?.ToString(CultureInfo.InvariantCulture);
            return new[]
            {
                u.TargetObjectType, n(u.TargetObjectId), u.TargetObjectName, u.TargetDeclRefType, u.TargetDataType, u.TargetEvent, u.TargetDeclRefTypeReason,
                u.TargetId, n(u.TargetIdKey), u.SourceObjectType, u.SourceObjectName, u.SourceType, u.SourceId, n(u.SourceIdKey), u.Source2Id, n(u.Source2IdKey),
                n(u.SourceLineNo), n(u.SourceDocLineNo), u.SourceNamespace,
            };
        }

        public void WriteHeader(PrismReportHeader header) => WriteRecord(columns);

        public void WriteTargetObjectStart(QualifiedObjectReference reference) => usage.SetTargetObject(reference);

        public void WriteTargetSiteStart(DeclarationReference reference) => usage.SetTargetDeclarationReference(reference);

        /// <summary>
        /// The source is set on the shared record before it is read, so the written row pairs this
        /// site with the target set by the latest start calls.
        /// </summary>
        public void WriteSourceSite(Link site)
        {
            usage.SetSource(site);
            WriteRecord(fields(usage));
        }

        public void WriteTargetSiteStop()
        {
        }

        public void WriteTargetObjectStop()
        {
        }

        /// <summary>
        /// Only flushes; the CsvWriter belongs to the caller and is not disposed here.
        /// </summary>
        public void WriteTrailer() => csv.Flush();

        /// <summary>
        /// Writes every field, turning null into an empty string, and then ends the record.
        /// </summary>
        internal void WriteRecord(string[] values)
        {
            foreach (string value in values)
                csv.WriteField(value ?? "");
            csv.NextRecord();
        }
    }
}
