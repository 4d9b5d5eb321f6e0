/*
 * Builds MemberKey values for the outline node kinds that are not procedures or permissions. Each
 * function reads the node's name field and its source field, passes the source through source, and
 * pairs both with the node's own OutlineNodeKind. Because the kind is part of every key, two nodes
 * of different kinds that share a name are built with different kind arguments. The field names
 * differ between info types, so adding a kind means picking that type's own name and source
 * members.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    using Microsoft.FSharp.Core;
    using Vallavan.Services.WorkspaceQuery;

    internal static partial class AlOutlineWriter
    {
        internal static partial class MemberKeyModule
        {
            // The keys of the remaining node kinds: the kind, the member's name and its source as
            // the discriminator, the same shape ofProc and ofPermission give, so a member declared
            // by the base object and one added by an extension get distinct keys.

            internal static AlOutlineWriter.MemberKey ofField(OutlineFieldInfo f) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.Field, f.fieldName, source(f.sourceOption));

            internal static AlOutlineWriter.MemberKey ofKey(OutlineKeyInfo k) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.Key, k.keyName, source(k.keySource));

            internal static AlOutlineWriter.MemberKey ofEvent(OutlineEventInfo e) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.Event, e.EventName, source(e.EventSource));

            internal static AlOutlineWriter.MemberKey ofEnumValue(OutlineEnumValueInfo v) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.EnumValue, v.NameText, source(v.SourceId));

            /// <summary>
            /// Controls, query columns and field groups take their source from sourceIndexOption,
            /// while report columns and views use SourceIndex.
            /// </summary>
            internal static AlOutlineWriter.MemberKey ofControl(OutlineControlInfo c) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.Control, c.controlName, source(c.sourceIndexOption));

            internal static AlOutlineWriter.MemberKey ofQueryColumn(OutlineQueryColumnInfo c) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.QueryColumn, c.columnName, source(c.sourceIndexOption));

            internal static AlOutlineWriter.MemberKey ofFieldGroup(OutlineFieldGroupInfo g) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.FieldGroup, g.groupName, source(g.sourceIndexOption));

            internal static AlOutlineWriter.MemberKey ofReportColumn(OutlineReportColumnInfo c) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.ReportColumn, c.ColumnName, source(c.SourceIndex));

            internal static AlOutlineWriter.MemberKey ofView(OutlineViewInfo v) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.View, v.ViewName, source(v.SourceIndex));

            /// <summary>
            /// Takes the name and source as plain arguments rather than an info record, because an
            /// Action node carries them as separate fields.
            /// </summary>
            internal static AlOutlineWriter.MemberKey ofAction(string name, FSharpOption<int> src) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.Action, name, source(src));
        }
    }
}
