/*
 * An F# union with five cases and no data, held as one shared instance per case and told apart by
 * Tag. Extension and ToString map the tag to text. Any tag outside 1 to 4 falls to the Xlsx arm,
 * the same as tag 0.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// The output format of a report: one shared instance per case (tags 0 to 4). Extension is what
    /// a default output file name ends with; a SQL output goes to a database, not to a file.
    /// </summary>
    [Serializable]
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ReportOutputKind
    {
        /// <summary>
        /// Set once by the internal constructor; the Is properties, Extension and ToString all read
        /// only this.
        /// </summary>
        internal readonly int _tag;

        internal ReportOutputKind(int tag) => _tag = tag;

        public int Tag => _tag;

        /// <summary>
        /// The class overrides no equality, so == compares references. That matches cases only
        /// while these five instances are the only ones in use.
        /// </summary>
        internal static readonly ReportOutputKind _unique_Xlsx = new ReportOutputKind(0);
        internal static readonly ReportOutputKind _unique_Csv = new ReportOutputKind(1);
        internal static readonly ReportOutputKind _unique_Xml = new ReportOutputKind(2);
        internal static readonly ReportOutputKind _unique_Sql = new ReportOutputKind(3);
        internal static readonly ReportOutputKind _unique_Txt = new ReportOutputKind(4);

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static ReportOutputKind Xlsx => _unique_Xlsx;
        public bool IsXlsx => _tag == 0;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static ReportOutputKind Csv => _unique_Csv;
        public bool IsCsv => _tag == 1;

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static ReportOutputKind Xml => _unique_Xml;
        public bool IsXml => _tag == 2;

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static ReportOutputKind Sql => _unique_Sql;
        public bool IsSql => _tag == 3;

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static ReportOutputKind Txt => _unique_Txt;
        public bool IsTxt => _tag == 4;

        /// <summary>
        /// Sql gives an empty string, so appending Extension to a base name leaves the name
        /// unchanged for that case.
        /// </summary>
        public string Extension => _tag switch
        {
            1 => ".csv", 2 => ".xml", 3 => "", 4 => ".txt", _ => ".xlsx",
        };

        public override string ToString() => _tag switch
        {
            1 => "Csv", 2 => "Xml", 3 => "Sql", 4 => "Txt", _ => "Xlsx",
        };
    }
}
