using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>Chaining the nodes read one by one (from a symbol document) into one sequence tree, in order.</summary>
    public static partial class Extensions
    {
        public static ProcedureDeclaration ToProcedureDeclaration(IEnumerable<ProcedureDeclaration> items) => ToProcedureDeclarationSequence(items);

        public static ProcedureDeclaration Append(IEnumerable<ProcedureDeclaration> items) => ToProcedureDeclarationSequence(items);

        public static ReportColumns Append(IEnumerable<ReportColumn> items) => ToReportColumnsSequence(items);

        public static ReportDataItems Append(IEnumerable<ReportDataItem> items) => ToReportDataItemsSequence(items);

        public static DataSetChange Append(IEnumerable<DataSetChange> items) =>
            Chain(items, DataSetChange.DataSetChangeEmpty, (a, b) => DataSetChange.NewDataSetChangeSequence((a, b)));

        /// <summary>Two query element trees one after the other; an empty side gives the other.</summary>
        public static QueryElement Append(QueryElement first, QueryElement second) =>
            first.IsQueryElementEmpty ? second : second.IsQueryElementEmpty ? first : QueryElement.NewQueryElementSequence((first, second));

        public static QueryElement ToQueryElement(IEnumerable<QueryElement> items) =>
            Chain(items, QueryElement.QueryElementEmpty, (a, b) => QueryElement.NewQueryElementSequence((a, b)));

        /// <summary>The data items in order as one tree.</summary>
        public static ReportDataItems unpackList(IEnumerable<ReportDataItem> items) => ToReportDataItemsSequence(items);

        /// <summary>The columns of a tree, in order.</summary>
        public static IEnumerable<ReportColumn> unpackList(ReportColumns columns) => EnumerateReportColumns(columns);

        /// <summary>The data items of a tree, in order.</summary>
        public static IEnumerable<ReportDataItem> unpackList(ReportDataItems items) => EnumerateReportDataItems(items);

        /// <summary>The items as one tree of their type (procedures, data item elements); the empty node for none.</summary>
        public static T unpackList<T>(IEnumerable<T> items)
        {
            if (typeof(T) == typeof(ProcedureDeclaration))
                return (T)(object)ToProcedureDeclarationSequence(items.Cast<ProcedureDeclaration>());
            if (typeof(T) == typeof(ReportDataItemElement))
                return (T)(object)Chain(items.Cast<ReportDataItemElement>(), ReportDataItemElement.ReportDataItemElementEmpty, (a, b) => ReportDataItemElement.NewReportDataItemElementSequence((a, b)));
            throw new NotSupportedException("unpackList: no sequence form for " + typeof(T).Name);
        }
    }
}
