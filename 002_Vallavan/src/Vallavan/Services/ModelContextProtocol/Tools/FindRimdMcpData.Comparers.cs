/*
 * Gives Request and ResultItem values a field-by-field order, and Request values field-by-field
 * equality. Each field is passed to the F# HashCompare intrinsics with the comparer the caller
 * supplies. Comparison returns at the first field that differs, and equality stops at the first
 * mismatch. The unitVar parameter is never read.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using static Microsoft.FSharp.Core.LanguagePrimitives;

public static partial class FindRimdMcpData
{
    /// <summary>
    /// Passes LanguagePrimitives.GenericComparer, so options, lists and records inside the fields
    /// compare structurally.
    /// </summary>
    internal static int CompareRequestsRest(Request request, Request obj, Unit unitVar) =>
        CompareRequestsRestWithComparer(GenericComparer, request, obj, unitVar);

    /// <summary>The fields after the table name, in declaration order: table module, operations,
    /// include procedurals, include paths, paging.</summary>
    internal static int CompareRequestsRestWithComparer(IComparer comp, Request request, Request obj, Unit unitVar)
    {
        // The field order sets the priority. Two requests that differ in both tableModule and
        // paging are ordered by tableModule alone, so reordering these checks changes how requests
        // sort.
        int result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, request.tableModule, obj.tableModule);
        if (result != 0) return result;
        result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, request.operations, obj.operations);
        if (result != 0) return result;
        result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, request.includeProcedurals2, obj.includeProcedurals2);
        if (result != 0) return result;
        result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, request.includePrismPaths, obj.includePrismPaths);
        if (result != 0) return result;
        // The last field's result is returned as is, so 0 means all five fields are equal.
        return HashCompare.GenericComparisonWithComparerIntrinsic(comp, request.paging, obj.paging);
    }

    /// <summary>Every field after the path.</summary>
    internal static bool RequestsEqualRestWithComparer(Request request, Request obj, IEqualityComparer comp, Unit unitVar) =>
        HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.level, obj.level)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.tableNamespace, obj.tableNamespace)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.tableName, obj.tableName)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.tableModule, obj.tableModule)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.operations, obj.operations)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.includeProcedurals2, obj.includeProcedurals2)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.includePrismPaths, obj.includePrismPaths)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, request.paging, obj.paging);

    /// <summary>
    /// Uses the same structural GenericComparer as the request comparison above.
    /// </summary>
    internal static int CompareResultItemsRest(ResultItem item, ResultItem obj, Unit unitVar) =>
        CompareResultItemsRestWithComparer(GenericComparer, item, obj, unitVar);

    /// <summary>The fields after the runtime node: operation, table name, module, path,
    /// procedurals.</summary>
    internal static int CompareResultItemsRestWithComparer(IComparer comp, ResultItem item, ResultItem obj, Unit unitVar)
    {
        // Operation decides first. Two items with the same operation but different table names are
        // ordered by table name, whatever their moduleId, path or procedurals hold.
        int result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, item.operation, obj.operation);
        if (result != 0) return result;
        result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, item.tableName, obj.tableName);
        if (result != 0) return result;
        result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, item.moduleId, obj.moduleId);
        if (result != 0) return result;
        result = HashCompare.GenericComparisonWithComparerIntrinsic(comp, item.runtimePrismPathUri, obj.runtimePrismPathUri);
        if (result != 0) return result;
        // A 0 here means every compared field matched.
        return HashCompare.GenericComparisonWithComparerIntrinsic(comp, item.procedurals, obj.procedurals);
    }
}
