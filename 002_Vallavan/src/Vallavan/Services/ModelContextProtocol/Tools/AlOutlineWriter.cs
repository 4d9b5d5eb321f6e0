/*
 * Helpers that turn outline data into pieces of AL-shaped stub text: keyword and quoting helpers,
 * optional metrics and return-type suffixes, section ordering, path lines and a property list for
 * each field. collectTriggers passes each outline tree and three shared collections to
 * IndexTriggerEvents, then freezes them into a TriggerBucket of two F# maps and one list.
 * emitTriggerEvents sorts a trigger list by kind code and writes lines through the line helper.
 * For each event it writes an optional "//\ path:" line, built by extending a context path with
 * under, and always a "//\ virtual:" line. fieldProps gates each group of properties on a detail
 * group checked through has with the caller's options.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// AL outline writer — emits AL-shaped stub source from a set
/// of OutlineTree nodes.
/// </summary>
internal static partial class AlOutlineWriter
{
    // ================================================================
    // Helpers
    // ================================================================

    internal static Regex anyName => global::Telemetry.BodyMatchFilters.EmptyRegex;

    /// <summary>
    /// Returns a lookup from procedure info to an optional name, bound to one object symbol in the
    /// index.
    /// </summary>
    internal static FSharpFunc<OutlineProcInfo, FSharpOption<string>> triggerPathLookup(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, int objectSymbol)
    {
        // The cache is created once per triggerPathLookup call, so every call of the returned
        // function shares it, while separate lookups never share entries.
        var cache = new Dictionary<int, Dictionary<int, string>>();
        return new ProcSymbolNameLookup(symbols, objectSymbol, cache);
    }

    /// Names with spaces or dots are wrapped in double quotes per
    /// AL rules.
    internal static string QuoteIdentifier(string name)
    {
        // A space or a dot forces quoting: Customer No. becomes "Customer No.", while CustomerNo
        // is returned unchanged.
        if (name.Contains(' ') || name.Contains('.'))
        {
            return "\"" + name + "\"";
        }
        return name;
    }

    /// Emit "//\ metrics: loc=N cc=M" for a member; either part may
    /// be missing.
    internal static FSharpOption<string> metricsLine(FSharpOption<int> cc, FSharpOption<int> loc)
    {
        // Loc always comes before cc in the text even though cc is the first argument; for example
        // cc=3 and loc=12 give "//\ metrics: loc=12 cc=3". Numbers use the invariant culture, so
        // the digits do not depend on the host locale.
        if (cc != null && loc != null)
        {
            return FSharpOption<string>.Some("//\\ metrics: loc="
                + loc.Value.ToString(CultureInfo.InvariantCulture)
                + " cc="
                + cc.Value.ToString(CultureInfo.InvariantCulture));
        }
        // With only one metric present, only that part is written, for example "//\ metrics:
        // loc=12".
        if (loc != null)
        {
            return FSharpOption<string>.Some("//\\ metrics: loc="
                + loc.Value.ToString(CultureInfo.InvariantCulture));
        }
        if (cc != null)
        {
            return FSharpOption<string>.Some("//\\ metrics: cc="
                + cc.Value.ToString(CultureInfo.InvariantCulture));
        }
        // A null result is F# None, so the caller writes no metrics line when neither value is
        // known.
        return null;
    }

    /// Return-type rendering. Named and unnamed returns both render
    /// as a ": <type>" suffix.
    internal static string formatReturn(FSharpOption<Vallavan.Syntax.ReturnType> rt)
    {
        // No return type gives an empty suffix, so a procedure header ends right after its
        // parameter list.
        if (rt == null)
        {
            return "";
        }
        // For a named return only the type (Item2) is rendered and the return name is dropped, so
        // both forms look the same.
        if (rt.Value is Vallavan.Syntax.ReturnType.NamedReturn named)
        {
            return ": " + Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(named.Item.Item2);
        }
        // Any value that is not NamedReturn is cast straight to UnNamedReturn, so this assumes the
        // union has only these two cases.
        var unnamed = (Vallavan.Syntax.ReturnType.UnNamedReturn)rt.Value;
        return ": " + Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(unnamed.Item.Item1);
    }

    /// AL procedure scope keyword — `local` / `internal` / `protected`.
    internal static string scopeKw(Vallavan.Syntax.ProcedureScope scope)
    {
        // Each keyword carries its own trailing space; public or default scope yields "", so the
        // caller can concatenate without spacing logic.
        if (scope.IsLocal) return "local ";
        if (scope.IsInternal) return "internal ";
        if (scope.IsProtected) return "protected ";
        return "";
    }

    /// <summary>
    /// Builds the virtual-event marker name from the trigger's base name plus the suffix "Event".
    /// Any kind that is not a page trigger is cast as a database trigger.
    /// </summary>
    internal static string trigEventName(OutlineTriggerEventKind kind)
    {
        if (kind is OutlineTriggerEventKind.PageTrigger page)
        {
            return Vallavan.Index.Typex_PageTriggerEvent.ToBaseName(page.item) + "Event";
        }
        var database = (OutlineTriggerEventKind.DatabaseTrigger)kind;
        return Vallavan.Index.Typex_DatabaseTriggerEvent.ToBaseName(database.item) + "Event";
    }

    /// AL object-kind keyword for a top-level object header.
    internal static string objectKw(McpObjectKind k)
    {
        // Object kinds not listed fall back to the generic keyword "object".
        return k switch
        {
            McpObjectKind.Table => "table",
            McpObjectKind.TableExtension => "tableextension",
            McpObjectKind.Page => "page",
            McpObjectKind.PageExtension => "pageextension",
            McpObjectKind.Report => "report",
            McpObjectKind.ReportExtension => "reportextension",
            McpObjectKind.Codeunit => "codeunit",
            McpObjectKind.XmlPort => "xmlport",
            McpObjectKind.Query => "query",
            McpObjectKind.ControlAddIn => "controladdin",
            McpObjectKind.Enum => "enum",
            McpObjectKind.EnumExtension => "enumextension",
            McpObjectKind.PageCustomization => "pagecustomization",
            McpObjectKind.Profile => "profile",
            McpObjectKind.ProfileExtension => "profileextension",
            McpObjectKind.Interface => "interface",
            McpObjectKind.PermissionSet => "permissionset",
            McpObjectKind.PermissionSetExtension => "permissionsetextension",
            McpObjectKind.Entitlement => "entitlement",
            _ => "object",
        };
    }

    // AL section keyword per kind; None for kinds without one.
    internal static FSharpOption<string> sectionKw(SectionKind _arg1)
    {
        // Tag 6 and tags above 10 have no section keyword and return None, so no section header is
        // written for them.
        return _arg1.Tag switch
        {
            0 => FSharpOption<string>.Some("fields"),
            1 => FSharpOption<string>.Some("keys"),
            2 => FSharpOption<string>.Some("fieldgroups"),
            3 => FSharpOption<string>.Some("layout"),
            4 => FSharpOption<string>.Some("actions"),
            5 => FSharpOption<string>.Some("views"),
            7 => FSharpOption<string>.Some("dataset"),
            8 => FSharpOption<string>.Some("elements"),
            9 => FSharpOption<string>.Some("schema"),
            10 => FSharpOption<string>.Some("requestpage"),
            _ => null,
        };
    }

    // Render order — fields first, then keys, then fieldgroups, layout,
    // etc.
    internal static int sectionRenderOrder(OutlineTree _arg1)
    {
        // Lower numbers render first. Section tags 7 and 8 share order 8, and their relative order
        // is left to the sort.
        if (_arg1 is OutlineTree.Section sec)
        {
            switch (sec._kind.Tag)
            {
                case 0: return 1;
                case 1: return 2;
                case 2: return 3;
                case 3: return 4;
                case 4: return 5;
                case 5: return 6;
                case 6: return 7;
                case 7: return 8;
                case 8: return 8;
                case 9: return 9;
                case 10: return 10;
                case 11: return 11;
                // Section tag 12 maps to 13, which leaves order 12 free for the non-section node
                // with tree tag 12 below.
                case 12: return 13;
                case 13: return 14;
                case 14: return 15;
                case 15: return 16;
                default: return 99;
            }
        }
        // A non-section node with tree tag 12 sorts between section tags 11 and 12, and every
        // other node gets 99 and sorts last.
        if (_arg1.Tag == 12)
        {
            return 12;
        }
        return 99;
    }

    // Verb keyword from ChangeVerb DU — addafter / addbefore /
    // addfirst / addlast / moveafter / etc.
    internal static string changeVerbKw(ChangeVerb _arg1)
    {
        // Any unlisted verb falls back to "addafter", the same keyword as AddAfter.
        return _arg1.Tag switch
        {
            ChangeVerb.Tags.AddAfter => "addafter",
            ChangeVerb.Tags.AddBefore => "addbefore",
            ChangeVerb.Tags.AddFirst => "addfirst",
            ChangeVerb.Tags.AddLast => "addlast",
            ChangeVerb.Tags.Add => "add",
            ChangeVerb.Tags.MoveAfter => "moveafter",
            ChangeVerb.Tags.MoveBefore => "movebefore",
            ChangeVerb.Tags.MoveFirst => "movefirst",
            ChangeVerb.Tags.MoveLast => "movelast",
            ChangeVerb.Tags.Modify => "modify",
            _ => "addafter",
        };
    }

    // True for the move* verbs.
    internal static bool isMoveVerb(ChangeVerb _arg1)
    {
        // Only the four move* cases count; Add, the add* verbs and Modify all return false.
        return _arg1.IsMoveAfter
            || _arg1.IsMoveBefore
            || _arg1.IsMoveFirst
            || _arg1.IsMoveLast;
    }

    /// Declared name of a control, view, action or control group
    /// node; "" for any other node.
    internal static string outlineNodeName(OutlineTree _arg1)
    {
        // Other node kinds return "", so callers cannot tell an unnamed node from a node with an
        // empty name.
        switch (_arg1)
        {
            case OutlineTree.Control c:
                return c.item.controlName;
            case OutlineTree.View v:
                return v.item.ViewName;
            case OutlineTree.Action a:
                return a._name;
            case OutlineTree.ControlGroup cg:
                return cg._name;
            default:
                return "";
        }
    }

    // ================================================================
    // Trigger collection — gather the outline tree's trigger events
    // into a TriggerBucket.
    // ================================================================

    internal static TriggerBucket collectTriggers(FSharpList<OutlineTree> trees)
    {
        // Mutable .NET collections keyed by string are filled in place across all trees, then
        // converted once at the end. Events from different trees that share a key end up in the
        // same group.
        var overrideMap = new Dictionary<string, List<OutlineTriggerEventInfo>>();
        var insertMap = new Dictionary<string, List<OutlineTriggerEventInfo>>();
        var modifyTriggers = new List<OutlineTriggerEventInfo>();

        foreach (var t in trees)
        {
            IndexTriggerEvents(overrideMap, insertMap, modifyTriggers, t);
        }

        // Each dictionary entry becomes a (key, F# list) tuple before MapModule.OfSeq builds the
        // immutable map. The override and insert maps use different mapper instances; the modify
        // list keeps insertion order.
        return new TriggerBucket(
            MapModule.OfSeq(
                SeqModule.Map<KeyValuePair<string, List<OutlineTriggerEventInfo>>, System.Tuple<string, FSharpList<OutlineTriggerEventInfo>>>(
                    TriggerGroupToTuple.SharedTriggerGroupToTuple, overrideMap)),
            MapModule.OfSeq(
                SeqModule.Map<KeyValuePair<string, List<OutlineTriggerEventInfo>>, System.Tuple<string, FSharpList<OutlineTriggerEventInfo>>>(
                    TriggerEntryMapper.SharedTriggerGroupToTupleCopy, insertMap)),
            SeqModule.ToList(modifyTriggers));
    }

    // ================================================================
    // VPath emission
    // ================================================================

    /// Append steps to a path.
    internal static Vallavan.Syntax.PrismPath.PrismPath under(Vallavan.Syntax.PrismPath.PrismPath path, FSharpList<Vallavan.Syntax.PrismPath.PrismPathStep> steps)
    {
        // The new steps go after the existing ones; the input path is not modified and a new
        // PrismPath is returned.
        return new Vallavan.Syntax.PrismPath.PrismPath(Operators.op_Append(path.Steps, steps));
    }

    internal static void emitPath(IndentedWriter w, Vallavan.Syntax.PrismPath.PrismPath path)
    {
        // Path lines use the same "//\" marker prefix as metrics and virtual lines, and are
        // rendered with ToUriString(false).
        line(w, "//\\ path: " + path.ToUriString(false));
    }

    /// Re-roots the base path's local steps under the declaring
    /// object's path; without a declaring object the base path is
    /// used as is, and None comes back when the declaring object's
    /// path can't be resolved.
    internal static FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> rootedAt(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, FSharpOption<int> declaring, Vallavan.Syntax.PrismPath.PrismPath basePath)
    {
        // Without a declaring object the base path is returned unchanged and still wrapped in
        // Some.
        if (declaring == null)
        {
            return FSharpOption<Vallavan.Syntax.PrismPath.PrismPath>.Some(basePath);
        }
        // A failed resolution of the declaring object's path becomes None rather than an error, so
        // callers simply skip path output.
        var objectPath = PrismToolServiceHelper.getObjectPrismPath<object>(declaring.Value, symbols);
        if (objectPath.IsError)
        {
            return null;
        }
        // Only the local steps of basePath (via Localize) are kept and appended under the
        // declaring object's own steps, which swaps the object prefix.
        return FSharpOption<Vallavan.Syntax.PrismPath.PrismPath>.Some(
            new Vallavan.Syntax.PrismPath.PrismPath(Operators.op_Append(objectPath.ResultValue.Steps, basePath.Localize.Steps)));
    }

    /// Sort a trigger event list by its trigger kind code.
    internal static FSharpList<OutlineTriggerEventInfo> sortedTriggers(FSharpList<OutlineTriggerEventInfo> events)
    {
        // The sort is stable, so events with the same kind code keep their input order.
        return ListModule.SortBy<OutlineTriggerEventInfo, int>(TriggerKindCode.SharedTriggerKindCode, events);
    }

    internal static void emitTriggerEvents(IndentedWriter w, FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> contextPath, FSharpList<OutlineTriggerEventInfo> events)
    {
        var sorted = sortedTriggers(events);
        foreach (var ev in sorted)
        {
            // Without a context path no path line is written, but the virtual marker below is
            // still written for every event.
            if (contextPath != null)
            {
                var basePath = contextPath.Value;
                // The event name (ToEventName) is used for the path step, while the marker line
                // uses the base name plus "Event" from trigEventName.
                string trigName = ev.eventKind is OutlineTriggerEventKind.PageTrigger p
                    ? Vallavan.Index.Typex_PageTriggerEvent.ToEventName(p.item)
                    : Vallavan.Index.Typex_DatabaseTriggerEvent.ToEventName(((OutlineTriggerEventKind.DatabaseTrigger)ev.eventKind).item);
                // Each trigger path is one Trigger step appended to the shared context path, which
                // is left unchanged for the next event.
                var triggerPath =
                    under(basePath, FSharpList<Vallavan.Syntax.PrismPath.PrismPathStep>.Cons(
                        new Vallavan.Syntax.PrismPath.PrismPathStep(
                            Vallavan.Syntax.PrismPath.PrismPathStepKind.Trigger,
                            Vallavan.Syntax.PrismPath.PrismPathStepValue.NewName(trigName)),
                        FSharpList<Vallavan.Syntax.PrismPath.PrismPathStep>.Empty));
                emitPath(w, triggerPath);
            }
            line(w, "//\\ virtual: " + trigEventName(ev.eventKind));
        }
    }

    // ================================================================
    // Field rendering — class field + property block
    // ================================================================

    internal static List<string> fieldProps(OutlineFieldInfo f, AlOutlineOptions opts)
    {
        var acc = new List<string>();
        var fieldClass = f.fieldClassOption;
        if (fieldClass != null)
        {
            // Only FlowField can add a CalcFormula; FlowFilter adds just its FieldClass line, and
            // other field classes add nothing.
            if (fieldClass.Value.IsFlowField)
            {
                acc.Add("FieldClass = FlowField");
                // CalcFormula needs both the CalcDetails group enabled for this field's member key
                // and a formula present on the field.
                if (has(McpDetailGroup.CalcDetails, MemberKeyModule.ofField(f), opts))
                {
                    var cf = f.calcFormulaOption;
                    if (cf != null)
                    {
                        acc.Add("CalcFormula = " + Vallavan.Syntax.AlCode.formatCalcFormula(cf.Value));
                    }
                }
            }
            else if (fieldClass.Value.IsFlowFilter)
            {
                acc.Add("FieldClass = FlowFilter");
            }
        }

        // Editable and DataClassification appear only when field details are enabled. A missing
        // value is skipped rather than written with a default.
        if (has(McpDetailGroup.FieldDetails, MemberKeyModule.ofField(f), opts))
        {
            var editable = f.editableOption;
            if (editable != null)
            {
                acc.Add(editable.Value ? "Editable = true" : "Editable = false");
            }
            var dc = f.dataClassificationValue;
            if (dc != null)
            {
                acc.Add("DataClassification = " + dc.Value);
            }
        }

        if (has(McpDetailGroup.Labels, MemberKeyModule.ofField(f), opts))
        {
            var c = f.captionOption;
            if (c != null)
            {
                // The caption is wrapped in single quotes exactly as stored.
                acc.Add("Caption = '" + c.Value + "'");
            }
        }

        if (has(McpDetailGroup.Relations, MemberKeyModule.ofField(f), opts))
        {
            var r = f.tableRelationOption;
            if (r != null)
            {
                acc.Add("TableRelation = " + r.Value);
            }
        }

        if (has(McpDetailGroup.Obsolete, MemberKeyModule.ofField(f), opts))
        {
            var oi = f.obsoleteInfo;
            // A missing obsolete info and the state No both emit nothing, so non-obsolete fields
            // get no obsolete lines.
            if (oi != null && !oi.Value.obsoleteState.IsNo)
            {
                var state = oi.Value.obsoleteState;
                var reason = oi.Value.reasonOption;
                // Any other state not matched here is written as "Pending".
                string stateStr =
                    state.IsPending ? "Pending" :
                    state.IsMoved ? "Moved" :
                    state.IsRemoved ? "Removed" :
                    state.IsPendingMove ? "PendingMove" :
                    "Pending";
                acc.Add("ObsoleteState = " + stateStr);
                if (reason != null)
                {
                    acc.Add("ObsoleteReason = '" + reason.Value + "'");
                }
            }
        }

        // Properties come out in a fixed group order: field class and formula, field details,
        // caption, relation, then obsolete.
        return acc;
    }
}
