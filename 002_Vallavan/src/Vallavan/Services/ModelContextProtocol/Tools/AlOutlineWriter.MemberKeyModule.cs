/*
 * Builds the MemberKey values that identify members of an outline: each key pairs a node kind with
 * a name and a discriminator string made from the member's source position plus a kind-specific
 * suffix. ofNode is the entry point for tree nodes. It dispatches on the OutlineTree case tag to
 * the matching per-kind builder and wraps the result in ValueSome. Nodes it does not handle get
 * ValueNone. The procedure, permission and trigger-event builders are defined here, and their
 * discriminators keep members that share a name apart.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    using Microsoft.FSharp.Core;
    using Vallavan.Index;
    using Vallavan.Services.ModelContextProtocol;
    using Vallavan.Services.WorkspaceQuery;
    using System;
    using System.Globalization;
    using Operators = Microsoft.FSharp.Core.Operators;

    internal static partial class AlOutlineWriter
    {
        internal static partial class MemberKeyModule
        {
            /// <summary>
            /// Procedures and triggers share one builder, and TriggerFlag decides which node kind
            /// the key carries. The name is the procedure name as given.
            /// </summary>
            internal static AlOutlineWriter.MemberKey ofProc(OutlineProcInfo p)
            {
                OutlineMcpData.OutlineNodeKind kind = p.TriggerFlag ? OutlineMcpData.OutlineNodeKind.Trigger : OutlineMcpData.OutlineNodeKind.Procedure;
                // A local key takes precedence over an overload index, and neither is required.
                // For example, LocalKeyValue 3 yields "@3". With no local key, OverloadIndex 2
                // yields "/2". With neither, the suffix is empty. The invariant culture keeps the
                // digits the same whatever the process locale.
                string suffix = p.LocalKeyValue != null ? ("@" + p.LocalKeyValue.Value.ToString(CultureInfo.InvariantCulture)) : (p.OverloadIndex != null ? ("/" + p.OverloadIndex.Value.ToString(CultureInfo.InvariantCulture)) : "");
                return new AlOutlineWriter.MemberKey(kind, p.ProcName, MemberKeyModule.source(p.SourceLine) + suffix);
            }

            /// <summary>
            /// The key name is the permission's target name. The object type name is appended after
            /// a colon, so the same target under two object types gives two different keys.
            /// </summary>
            internal static AlOutlineWriter.MemberKey ofPermission(OutlinePermissionInfo pi) =>
                new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.Permission, pi.TargetName, MemberKeyModule.source(pi.SourceIndex) + ":" + pi.ObjectTypeName);

            /// <summary>
            /// The key name is derived from the event itself rather than from a user-chosen name:
            /// the event's base name with "Event" appended.
            /// </summary>
            internal static AlOutlineWriter.MemberKey ofTriggerEvent(OutlineTriggerEventInfo tei)
            {
                OutlineTriggerEventKind eventKind = tei.eventKind;
                string key;
                OutlineTriggerEventKind.PageTrigger pageTrigger = eventKind as OutlineTriggerEventKind.PageTrigger;
                // Any event kind that is not a page trigger is handled as a database trigger.
                if (pageTrigger == null)
                {
                    OutlineTriggerEventKind.DatabaseTrigger tag = (OutlineTriggerEventKind.DatabaseTrigger)eventKind;
                    DatabaseTriggerEvent item = tag.item;
                    key = Typex_DatabaseTriggerEvent.BaseName(item) + "Event";
                }
                else
                {
                    PageTriggerEvent item3 = pageTrigger.item;
                    key = Typex_PageTriggerEvent.BaseName(item3) + "Event";
                }
                // A missing field name contributes an empty string, so such keys end with the bare
                // colon after the source part.
                return new AlOutlineWriter.MemberKey(OutlineMcpData.OutlineNodeKind.TriggerEvent, key, MemberKeyModule.source(tei.sourceIndex) + ":" + Operators.DefaultArg<string>(tei.fieldNameOption, ""));
            }

            /// <summary>
            /// The result is ValueSome only for the tags listed below. Every other tag yields
            /// ValueNone, as does an action whose shape is not the first case.
            /// </summary>
            internal static FSharpValueOption<AlOutlineWriter.MemberKey> ofNode(OutlineTree tree)
            {
                switch (tree.Tag)
                {
                    case 0:
                        var _field = (OutlineTree.Field)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofField(_field.item));
                    case 1:
                        var _key = (OutlineTree.Key)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofKey(_key.item));
                    case 2:
                        var _procedure = (OutlineTree.Procedure)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofProc(_procedure.item));
                    case 3:
                        var _event = (OutlineTree.Event)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofEvent(_event.item));
                    case 4:
                        var _enumValue = (OutlineTree.EnumValue)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofEnumValue(_enumValue.item));
                    case 5:
                        var _control = (OutlineTree.Control)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofControl(_control.item));
                    case 6:
                        var _queryColumn = (OutlineTree.QueryColumn)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofQueryColumn(_queryColumn.item));
                    case 7:
                        var _fieldGroup = (OutlineTree.FieldGroup)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofFieldGroup(_fieldGroup.item));
                    case 8:
                        var _reportColumn = (OutlineTree.ReportColumn)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofReportColumn(_reportColumn.item));
                    case 9:
                        var _view = (OutlineTree.View)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofView(_view.item));
                    case 10:
                        var _permission = (OutlineTree.Permission)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofPermission(_permission.item));
                    case 11:
                        var _triggerEvent = (OutlineTree.TriggerEvent)tree;
                        return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(ofTriggerEvent(_triggerEvent.item));
                    // Only actions whose shape tag is 0 get a key, built from their name and
                    // optional source. Any other shape breaks out to the ValueNone return.
                    case 14:
                        var _action = (OutlineTree.Action)tree;
                        if (_action._shape.Tag == 0)
                        {
                            FSharpOption<int> _source = _action._source;
                            string _name = _action._name;
                            return FSharpValueOption<AlOutlineWriter.MemberKey>.NewValueSome(
                                ofAction(_name, _source));
                        }
                        break;
                }
                // Reached for tags 12 and 13, for any unlisted tag, and for actions of other
                // shapes. ValueNone tells the caller that the node has no member key.
                return FSharpValueOption<AlOutlineWriter.MemberKey>.ValueNone;
            }
        }
    }
}
