using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>Chaining the nodes read one by one (from a symbol document) into one sequence tree, in order.</summary>
    public static partial class Extensions
    {
        public static ProcedureDeclaration ToProcedureDeclaration(IEnumerable<ProcedureDeclaration> items) => __na8187d816236619d23b179ad(items);

        public static ProcedureDeclaration Append(IEnumerable<ProcedureDeclaration> items) => __na8187d816236619d23b179ad(items);

        public static ReportColumns Append(IEnumerable<ReportColumn> items) => __nb7f69d54685797ff092277a9(items);

        public static ReportDataItems Append(IEnumerable<ReportDataItem> items) => __na26690a5c3ce852987fc0d21(items);

        public static DataSetChange Append(IEnumerable<DataSetChange> items) =>
            Chain(items, DataSetChange.DataSetChangeEmpty, (a, b) => DataSetChange.NewDataSetChangeSequence((a, b)));

        /// <summary>Two query element trees one after the other; an empty side gives the other.</summary>
        public static QueryElement Append(QueryElement first, QueryElement second) =>
            first.IsQueryElementEmpty ? second : second.IsQueryElementEmpty ? first : QueryElement.NewQueryElementSequence((first, second));

        public static QueryElement ToQueryElement(IEnumerable<QueryElement> items) =>
            Chain(items, QueryElement.QueryElementEmpty, (a, b) => QueryElement.NewQueryElementSequence((a, b)));

        /// <summary>The data items in order as one tree.</summary>
        public static ReportDataItems unpackList(IEnumerable<ReportDataItem> items) => __na26690a5c3ce852987fc0d21(items);

        /// <summary>The columns of a tree, in order.</summary>
        public static IEnumerable<ReportColumn> unpackList(ReportColumns columns) => __na65185e7c4f6889bd8840b73(columns);

        /// <summary>The data items of a tree, in order.</summary>
        public static IEnumerable<ReportDataItem> unpackList(ReportDataItems items) => __n17659004619148ad70e35ed5(items);

        /// <summary>The items as one tree of their type (procedures, data item elements); the empty node for none.</summary>
        public static T unpackList<T>(IEnumerable<T> items)
        {
            if (typeof(T) == typeof(ProcedureDeclaration))
                return (T)(object)__na8187d816236619d23b179ad(items.Cast<ProcedureDeclaration>());
            if (typeof(T) == typeof(ReportDataItemElement))
                return (T)(object)Chain(items.Cast<ReportDataItemElement>(), ReportDataItemElement.ReportDataItemElementEmpty, (a, b) => ReportDataItemElement.NewReportDataItemElementSequence((a, b)));
            throw new NotSupportedException("unpackList: no sequence form for " + typeof(T).Name);
        }
    }
}
