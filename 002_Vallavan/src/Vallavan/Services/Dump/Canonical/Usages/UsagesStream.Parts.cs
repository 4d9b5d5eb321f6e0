using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Services.Dump.Canonical.Usages
{
    public static partial class UsagesStream
    {
        internal sealed partial class PrismPathErrorFormatter
        {
            // One validation error as text (the case name), joined by the caller into the target row.
            public override string Invoke(PrismPathValidationError error) => ((object)error).ToString();
        }

        /// <summary>The counts in field order: requested, resolved, unresolved, usages.</summary>
        internal static int CompareParameters(FilterParametersRecord @this, FilterParametersRecord obj, Unit unitVar)
        {
            int c = @this.requestedCount.CompareTo(obj.requestedCount);
            if (c == 0) c = @this.resolvedTargetCount.CompareTo(obj.resolvedTargetCount);
            if (c == 0) c = @this.unresolvedTargetCount.CompareTo(obj.unresolvedTargetCount);
            if (c == 0) c = @this.usageCount.CompareTo(obj.usageCount);
            return Math.Sign(c);
        }

        // The fields are ints, so the comparer adds nothing to the default order.
        internal static int CompareParametersStructural(FilterParametersRecord @this, FilterParametersRecord obj, IComparer comp) =>
            CompareParameters(@this, obj, null);

        internal static (int, string) writeStream<TRecord>(string dumpRoot, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
            StreamWriter.writeSectionStream(dumpRoot, streamName, UsagesSchema, sortKeyFieldNames, rows);

        /// <summary>
        /// One site row for a usage link, with its sort key values in the order of the usages
        /// stream's keys (targetPath, objectKey, localKey, lineNo, declarationPath, usageFlags,
        /// relation, lineText). Object and module come from the index when the link's object is known.
        /// </summary>
        internal static Tuple<UsageSiteRecord, string[]> toRecord(Producer.WorkspaceContext ctx, string targetPath, Link link)
        {
            var symbols = ctx.index;
            LinkInfo? info = link is Link.ExternalReferenceLink e ? e.Item : null;
            Link local = info?.Local ?? link;
            FSharpValueOption<int> sym = info is { } i ? symbols.TryContextFreeObjectSymbol(i.Object) : FSharpValueOption<int>.ValueNone;
            string objectKey = null, moduleKey = null, objectKind = null, objectName = null, moduleName = null;
            if (sym.IsSome)
            {
                int s = sym.Value;
                objectKey = Producer.objectKey(ctx, s).item.item;
                moduleKey = Identity.composeModuleKey(Normalization.canonicalModuleGuid(symbols.ModuleId(s).ToString())).item.item;
                objectKind = symbols.Object(s).ObjectType.ToString();
                objectName = symbols.NamespaceQualifiedName(s).ToAlString(null);
                moduleName = symbols.Module(s).Name;
            }
            else if (info is { } j)
                objectName = j.Object.ToString();
            int? localKey = local is Link.CodeLineLink cl ? cl.Item : null;
            int? lineNo = info is { LineNo.IsSome: true } l ? l.LineNo.Value : null;
            string declarationPath = info is { Resolution.IsDefaultOrEmpty: false } r
                ? r.Resolution[0].Localize.Format(symbols, false)
                : local.ToString();
            string usageFlags = info is { } v ? v.View.ToString() : null;
            bool? isSkipped = info is { IsSkipped.IsSome: true } k ? k.IsSkipped.Value : null;
            string lineText = info is { Source.IsSome: true } t ? t.Source.Value : null;
            var record = new UsageSiteRecord(targetPath, objectKey, moduleKey, localKey, lineNo, declarationPath, usageFlags, null, isSkipped, objectKind, objectName, moduleName, lineText);
            var keys = new[] { targetPath, objectKey ?? "", localKey is int lk ? padded(lk) : "", lineNo is int ln ? padded(ln) : "", declarationPath ?? "", usageFlags ?? "", "", lineText ?? "" };
            return Tuple.Create(record, keys);
        }
    }
}
