using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Telemetry;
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
        /// relation, lineText). Object and module come from the index when the link's object is
        /// known: the object a usage sits in, or the object that extends or implements the target
        /// as a whole, with that relation. A usage has its line in the object's file and that line's
        /// text from the target's line table (see ReferenceClosures.lineIdentifier), as find_references
        /// gives them. The declaration path names the declaration a usage sits in with the ones
        /// around it, outermost first (Sell/B), so same-named declarations in two procedures stay
        /// apart; a usage sitting in no declaration is named by its kind (CodeLine), a property's
        /// with the property (Property SourceTable), with no offset that an edit above it would move;
        /// a code line placed by its offset has no localKey (ReferenceClosures.placedByOffset).
        /// </summary>
        internal static Tuple<UsageSiteRecord, string[]> toRecord(Producer.WorkspaceContext ctx, string targetPath, Link link, ReferenceClosures.LineTableMachine lines, IReadOnlyDictionary<(int, int), int> lineNos)
        {
            var symbols = ctx.index;
            LinkInfo? info = link is Link.ExternalReferenceLink e ? e.Item : null;
            Link local = info?.Local ?? link;
            bool external = link is Link.ExternalReferenceLink or Link.ExternalObjectLink;
            FSharpValueOption<int> sym = external ? link.TryContextFreeObjectSymbol(symbols) : FSharpValueOption<int>.ValueNone;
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
            else if (external)
                objectName = link.ObjectReference.ToString();
            int? localKey = local is Link.CodeLineLink cl && !ReferenceClosures.placedByOffset(link) ? cl.Item : null;
            var lineKey = ReferenceClosures.lineKey(symbols, link);
            int? lineNo = lineKey.IsSome && lineNos.TryGetValue(lineKey.Item, out int n) ? n : null;
            string lineText = lineKey.IsSome && lines.texts.TryGetValue(lineKey.Item, out string text) ? text.Trim() : null;
            string declarationPath = info is { Resolution.IsDefaultOrEmpty: false } r
                ? string.Join("/", r.Resolution.Select(d => d.Localize.Format(symbols, false)))
                : link is Link.ExternalObjectLink ? "" : local is Link.PropertyLink p ? $"{local.Group} {p.declarationIdentifier.Name}" : local.Group;
            string usageFlags = info is { } v ? v.View.ToString() : null;
            string relation = link is Link.ExternalObjectLink { metadata.IsSome: true } o ? o.metadata.Item.Name : null;
            bool? isSkipped = info is { IsSkipped.IsSome: true } k ? k.IsSkipped.Value : null;
            var record = new UsageSiteRecord(targetPath, objectKey, moduleKey, localKey, lineNo, declarationPath, usageFlags, relation, isSkipped, objectKind, objectName, moduleName, lineText);
            var keys = new[] { targetPath, objectKey ?? "", localKey is int lk ? padded(lk) : "", lineNo is int ln ? padded(ln) : "", declarationPath ?? "", usageFlags ?? "", relation ?? "", lineText ?? "" };
            return Tuple.Create(record, keys);
        }
    }
}
