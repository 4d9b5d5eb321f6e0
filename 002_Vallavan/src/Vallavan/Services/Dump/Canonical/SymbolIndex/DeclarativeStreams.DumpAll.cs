/*
 * Builds the four declarative symbol-index streams by walking every object symbol once. Each
 * object's properties, fields, procedure overloads and other members are flattened into rows. Each
 * row pairs a record with its sort-key values, in the same order as the key names given when the
 * stream is written. All rows are gathered in memory first and written at the end, one stream
 * after another, with set ordering. The result maps each stream name to that stream's count and
 * hash.
 */
namespace Vallavan.Services.Dump.Canonical.SymbolIndex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.FSharp.Collections;
    using Vallavan.Index.Symbol;

    public static partial class DeclarativeStreams
    {
        /// <summary>
        /// The declarations of every object: its properties, its fields, its procedure signatures
        /// (overloads numbered from 1 in declaration order) and its other members.
        /// </summary>
        public static DeclarativeDumpResult dumpAll(Producer.WorkspaceContext ctx)
        {
            // In each tuple the string array holds the sort-key values, in the same order as the
            // key names passed to write below.
            var properties = new List<Tuple<ObjectPropertyRecord, string[]>>();
            var fields = new List<Tuple<ObjectFieldDetailRecord, string[]>>();
            var signatures = new List<Tuple<ProcedureSignatureRecord, string[]>>();
            var members = new List<Tuple<ObjectMemberDetailRecord, string[]>>();
            // Objects are visited in the index's ObjectSymbols order, and every row of one object
            // shares that object's key.
            foreach (int symbol in ctx.index.ObjectSymbols)
            {
                ObjectSymbolIndexNode node = ctx.index.Object(symbol);
                // objectKey is the leading sort-key value of all four streams, so each object's
                // rows group together.
                string objectKey = Producer.objectKey(ctx, symbol).item.item;
                ObjectSymbolIndexNodeData data = node.Data;
                foreach (var property in data.PropertyMap.Values)
                {
                    // Kind and text are part of this stream's sort key as well as the name, so two
                    // properties with the same name still get distinct keys when their kind or
                    // text differs.
                    var (kind, text) = propertyKindAndText(property.Node);
                    string name = nameOf(property);
                    properties.Add(Tuple.Create(new ObjectPropertyRecord(objectKey, name, kind, text), new[] { objectKey, name, kind, text }));
                }
                foreach (var field in node.Fields)
                {
                    string name = nameOf(field);
                    // The obsolete text is the value of the first property named ObsoleteState,
                    // matched case-insensitively. It becomes an empty string when there is none.
                    string obsolete = field.Properties.Where(p => string.Equals(nameOf(p), "ObsoleteState", StringComparison.OrdinalIgnoreCase))
                        .Select(p => propertyKindAndText(p.Node).Item2).FirstOrDefault() ?? "";
                    // Field rows are keyed only by object and field name; the field index travels
                    // in the record, not in the key.
                    fields.Add(Tuple.Create(new ObjectFieldDetailRecord(objectKey, name, field.Index, typeDefText(field.TypeDefinition.TypeDefinition),
                        fieldClassText(field.FieldClass), obsolete, propertiesListText(field.Properties)), new[] { objectKey, name }));
                }
                // Overloads are numbered from 1 within each procedure name. The key formats the
                // number as eight invariant digits so that text order equals numeric order: 2
                // becomes "00000002", which sorts before "00000010".
                foreach (var overloads in data.ProcedureMap.Values)
                    for (int i = 0; i < overloads.Length; i++)
                    {
                        var p = overloads[i];
                        string name = nameOf(p);
                        signatures.Add(Tuple.Create(new ProcedureSignatureRecord(objectKey, name, i + 1, scopeText(p.Scope),
                            string.Join("; ", p.Parameters.Select(parameterText)), returnTypeText(p.ReturnType), annotationsText(p.Annotations),
                            p.IsEventPublisher, p.IsEventSubscriber, p.IsImplementedInCodeunit), new[] { objectKey, name, (i + 1).ToString("D8", System.Globalization.CultureInfo.InvariantCulture) }));
                    }
                // Only enum values carry an ordinal (their Number); every other member kind passes
                // null.
                foreach (var trigger in node.Triggers)
                    addMember(members, objectKey, "Trigger", trigger, null);
                foreach (var e in node.Events)
                    addMember(members, objectKey, "Event", e, null);
                // Key rows are built directly. A disabled key is marked "Disabled", and its field
                // names are joined with ", ".
                foreach (var key in data.KeyMap.Values)
                    addRow(members, objectKey, "Key", nameOf(key), null, key.Enabled ? "" : "Disabled", string.Join(", ", key.Fields.Select(f => f.Name)), "", propertiesListText(key.Properties));
                foreach (var group in data.FieldGroupMap.Values)
                    addMember(members, objectKey, "FieldGroup", group, null);
                foreach (var value in data.EnumValueMap.Values)
                    addMember(members, objectKey, "EnumValue", value, value.Number);
                foreach (var control in node.PageControls)
                    addMember(members, objectKey, "Control", control, null);
                foreach (var action in node.PageActions)
                    addMember(members, objectKey, "Action", action, null);
                foreach (var view in node.Views)
                    addMember(members, objectKey, "View", view, null);
                foreach (var item in data.ReportDataItemMap.Values)
                    addMember(members, objectKey, "ReportDataItem", item, null);
                foreach (var column in data.ReportColumnMap.Values)
                    addMember(members, objectKey, "ReportColumn", column, null);
                foreach (var item in data.QueryDataItemMap.Values)
                    addMember(members, objectKey, "QueryDataItem", item, null);
                foreach (var column in data.QueryColumnMap.Values)
                    addMember(members, objectKey, "QueryColumn", column, null);
            }
            // Each write runs while the tuple list is built, in the order shown. The table is
            // created only after all four files are written, and a duplicate stream name would
            // make DumpAllTable.of throw.
            return new DeclarativeDumpResult(DumpAllTable.of(
                ("symbolIndex/declarative/objectProperties", write(ctx, "symbolIndex/declarative/objectProperties", ["objectKey", "propertyName", "propertyKind", "valueText"], properties)),
                ("symbolIndex/declarative/objectFieldDetails", write(ctx, "symbolIndex/declarative/objectFieldDetails", ["objectKey", "fieldName"], fields)),
                ("symbolIndex/declarative/procedureSignatures", write(ctx, "symbolIndex/declarative/procedureSignatures", ["objectKey", "procedureName", "overloadOrdinal"], signatures)),
                ("symbolIndex/declarative/objectMemberDetails", write(ctx, "symbolIndex/declarative/objectMemberDetails", ["objectKey", "memberKind", "memberName", "ordinal"], members))));
        }

        /// <summary>
        /// FlowField is tested before FlowFilter; any other class is reported as "Normal".
        /// </summary>
        static string fieldClassText(Vallavan.Syntax.FieldClass fieldClass) =>
            fieldClass.IsFlowField ? "FlowField" : fieldClass.IsFlowFilter ? "FlowFilter" : "Normal";

        /// <summary>
        /// Every row's name is the declaration's identifier text as stored, with no case change.
        /// </summary>
        static string nameOf(IDeclarationSymbolNode<SymbolContext> node) => node.Identifier.Name;

        // A member row with the member's properties when it has any.
        static void addMember(List<Tuple<ObjectMemberDetailRecord, string[]>> rows, string objectKey, string memberKind, IDeclarationSymbolNode<SymbolContext> node, int? ordinal) =>
            addRow(rows, objectKey, memberKind, nameOf(node), ordinal, "", "", "",
                node is IPropertyContainerSymbolNode<SymbolContext> container ? propertiesListText(container.Properties) : "");

        /// <summary>
        /// Declarative streams always use Set ordering through the symbol-index writer rooted at
        /// ctx.dumpRoot.
        /// </summary>
        static (int, string) write<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] keys, IEnumerable<Tuple<TRecord, string[]>> rows) =>
            StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, keys, RecordContracts.OrderingSemantics.Set, rows);
    }
}
