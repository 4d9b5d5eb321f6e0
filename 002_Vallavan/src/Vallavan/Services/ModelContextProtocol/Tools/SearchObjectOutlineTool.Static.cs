/*
 * Serves an outline-search tool on an MCP server: the entry method starts a resumable state
 * machine that runs the request computation asynchronously, and static helpers shape what it
 * returns. Selection clauses are compiled once into CompiledClause values, and a match-all clause
 * is built when none are given. Each clause's property predicates become a PropFilter through
 * compilePropFilter. filterTree and filterTreeMulti prune an OutlineTree recursively, dropping
 * container nodes once no children survive. augmentAndFilterTree applies body-match data,
 * buildProjectionMap gathers detail groups and expansions per member, and countLeaves and
 * sliceLeaves count and page the remaining leaves against a shared set of host field names.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Vallavan.Index;
    using Vallavan.Services.ModelContextProtocol.Data;
    using Vallavan.Services.WorkspaceQuery;
    using Vallavan.Syntax;
    using global::ModelContextProtocol.Server;
    using global::Analysis;
    using global::Telemetry;
    using OutlineTaskResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>;
    using OutlineTaskData = global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>;

    public partial class SearchObjectOutlineTool
    {
        /// <summary>
        /// The attribute marks the tool as read-only, idempotent, non-destructive and closed-world,
        /// and asks for structured content; the description string is the guidance clients receive,
        /// so changes to selection or kind semantics below should be reflected there.
        /// </summary>
        [McpServerTool(Name = "search_object_outline", Destructive = false, Idempotent = true, OpenWorld = false, ReadOnly = true, IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNSAxQzMuODk1NDMgMSAzIDEuODk1NDMgMyAzVjEzQzMgMTQuMTA0NiAzLjg5NTQzIDE1IDUgMTVIMTFDMTIuMTA0NiAxNSAxMyAxNC4xMDQ2IDEzIDEzVjUuNDE0MjFDMTMgNS4wMTYzOSAxMi44NDIgNC42MzQ4NiAxMi41NjA3IDQuMzUzNTVMOS42NDY0NSAxLjQzOTM0QzkuMzY1MTQgMS4xNTgwNCA4Ljk4MzYxIDEgOC41ODU3OSAxSDVaTTQgM0M0IDIuNDQ3NzIgNC40NDc3MiAyIDUgMkg4VjQuNUM4IDUuMzI4NDMgOC42NzE1NyA2IDkuNSA2SDEyVjEzQzEyIDEzLjU1MjMgMTEuNTUyMyAxNCAxMSAxNEg1QzQuNDQ3NzIgMTQgNCAxMy41NTIzIDQgMTNWM1pNMTEuNzkyOSA1SDkuNUM5LjIyMzg2IDUgOSA0Ljc3NjE0IDkgNC41VjIuMjA3MTFMMTEuNzkyOSA1Wk03IDcuNUM3IDcuMjIzODYgNy4yMjM4NiA3IDcuNSA3SDEwLjVDMTAuNzc2MSA3IDExIDcuMjIzODYgMTEgNy41QzExIDcuNzc2MTQgMTAuNzc2MSA4IDEwLjUgOEg3LjVDNy4yMjM4NiA4IDcgNy43NzYxNCA3IDcuNVpNNy41IDlDNy4yMjM4NiA5IDcgOS4yMjM4NiA3IDkuNUM3IDkuNzc2MTQgNy4yMjM4NiAxMCA3LjUgMTBIMTAuNUMxMC43NzYxIDEwIDExIDkuNzc2MTQgMTEgOS41QzExIDkuMjIzODYgMTAuNzc2MSA5IDEwLjUgOUg3LjVaTTcgMTEuNUM3IDExLjIyMzkgNy4yMjM4NiAxMSA3LjUgMTFIMTAuNUMxMC43NzYxIDExIDExIDExLjIyMzkgMTEgMTEuNUMxMSAxMS43NzYxIDEwLjc3NjEgMTIgMTAuNSAxMkg3LjVDNy4yMjM4NiAxMiA3IDExLjc3NjEgNyAxMS41Wk01LjUgOEM1Ljc3NjE0IDggNiA3Ljc3NjE0IDYgNy41QzYgNy4yMjM4NiA1Ljc3NjE0IDcgNS41IDdDNS4yMjM4NiA3IDUgNy4yMjM4NiA1IDcuNUM1IDcuNzc2MTQgNS4yMjM4NiA4IDUuNSA4Wk02IDkuNUM2IDkuNzc2MTQgNS43NzYxNCAxMCA1LjUgMTBDNS4yMjM4NiAxMCA1IDkuNzc2MTQgNSA5LjVDNSA5LjIyMzg2IDUuMjIzODYgOSA1LjUgOUM1Ljc3NjE0IDkgNiA5LjIyMzg2IDYgOS41Wk01LjUgMTJDNS43NzYxNCAxMiA2IDExLjc3NjEgNiAxMS41QzYgMTEuMjIzOSA1Ljc3NjE0IDExIDUuNSAxMUM1LjIyMzg2IDExIDUgMTEuMjIzOSA1IDExLjVDNSAxMS43NzYxIDUuMjIzODYgMTIgNS41IDEyWiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==", UseStructuredContent = true)]
        [Description("AL declaration skeleton for ONE object, with Prism overlay annotations — the structural shape (types, keys, signatures, properties) without procedure bodies. Prefer over object_to_source whenever you need types/metadata but not bodies; typical saving is 10-100x in tokens. Obtain object identity via find_symbols. Selection clauses are OR-composed at the node level; within one clause, predicates are AND-composed. kinds:[Procedure] selects non-trigger procedures only, kinds:[Trigger] selects triggers — pass both to match either. Examples: data model → selection:[{kinds:[Field,Key], includeObsolete:false}]; public API → selection:[{kinds:[Procedure], access:[Global,Internal]}]; first exploration → output:{format:\"summary\"}, then a targeted follow-up on the counts it reports. Overlay annotation grammar: mcp://vocabulary §6. More examples, projections (detailGroups/expand), and pagination semantics: mcp://tools/guide/search_object_outline.")]
        public Task<OutlineTaskResult> SearchObjectOutlineAsync(OutlineMcpData.Request request, CancellationToken ct)
        {
            // The computation captures this instance, the request and the token; it does the real
            // work once the state machine resumes it.
            var computation = new BodyMatchFilters.OutlineRequestComputation(this, request, ct);
            var code = new ResumableCode<OutlineTaskData, OutlineTaskResult>(new BodyMatchFilters.ResumableGeneratorWrapper(computation).Invoke);
            // The state machine is a struct and is passed by reference to Start, so it must stay a
            // local that is mutated in place rather than copied.
            var machine = default(ResumableStateMachine<OutlineTaskData>);
            var resumption = new ResumptionFunc<OutlineTaskData>(code.Invoke);
            ResumptionDynamicInfo<OutlineTaskData> dynamicInfo = new BodyMatchFilters.AsyncResumptionInfo(resumption);
            // An already-cancelled token yields a cancelled task before any machine state is set
            // up or any of the computation runs.
            if (ct.IsCancellationRequested)
                return Task.FromCanceled<OutlineTaskResult>(ct);
            // The token goes into the machine data so the resumable code can observe cancellation
            // after it starts.
            machine.Data.CancellationToken = ct;
            machine.ResumptionDynamicInfo = dynamicInfo;
            // The builder must exist before Start, because Start runs the machine synchronously up
            // to its first suspension and the result is set through this builder.
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<OutlineTaskResult>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            // The returned task completes when the computation sets a result or an exception on
            // the builder.
            return machine.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// True only when the trigger event carries a field name and that name is in the host set;
        /// an event with no field name is never treated as hosted.
        /// </summary>
        internal static bool isHosted(HashSet<string> hosts, OutlineTriggerEventInfo tei)
        {
            if (tei.fieldNameOption != null)
                return hosts.Contains(tei.fieldNameOption.Value);
            else return false;
        }

        /// <summary>
        /// Counts leaves recursively: hosted trigger events count 0, a GlobalVars node counts its
        /// item length, containers sum their children, and every other node kind, including fields,
        /// keys and procedures, counts 1. Example: a Section holding a Field, a hosted TriggerEvent
        /// and a GlobalVars of length 3 gives 1 + 0 + 3 = 4.
        /// </summary>
        internal static int countLeaves(HashSet<string> hosts, OutlineTree tree)
        {
            FSharpList<OutlineTree> children;
            switch (tree)
            {
                case OutlineTree.TriggerEvent te:
                    return isHosted(hosts, te.item) ? 0 : 1;
                case OutlineTree.GlobalVars gv:
                    return gv.item.Length;
                case OutlineTree.Action ac:
                    // A leaf action without children counts as one leaf
                    if (ac._shape.IsLeaf && ac._children.IsEmpty)
                        return 1;
                    // An action that is not a leaf, or a leaf action that has children, is summed
                    // over its children, so a non-leaf action with no children counts 0.
                    children = ac._children;
                    break;
                case OutlineTree.Section sec:
                    children = sec._children;
                    break;
                case OutlineTree.ControlGroup cg:
                    children = cg._children;
                    break;
                case OutlineTree.FieldBlock fb:
                    children = fb._children;
                    break;
                case OutlineTree.DataItem di:
                    children = di._children;
                    break;
                case OutlineTree.ChangeSection cs:
                    children = cs._children;
                    break;
                // Any node kind not listed above counts as a single leaf.
                default:
                    return 1;
            }
            int total = 0;
            foreach (var child in children)
                total = checked(total + countLeaves(hosts, child));
            return total;
        }

        /// <summary>
        /// The page filter receives offset, limit and the host set, plus two fresh pieces of
        /// mutable state: a reference-cell counter starting at 0 and an empty set.
        /// ListModule.Choose visits the top-level trees in list order and drops those for which the
        /// filter returns None, so that state carries across trees and the result depends on their
        /// order. Both are created per call, so separate calls page independently.
        /// </summary>
        internal static FSharpList<OutlineTree> sliceLeaves(int offset, int limit, HashSet<string> hosts, FSharpList<OutlineTree> trees)
        {
            var seen = new FSharpRef<int>(0);
            var emittedHosts = new HashSet<string>();
            FSharpFunc<OutlineTree, FSharpOption<OutlineTree>> pageFilter = new BodyMatchFilters.OutlinePageFilter(offset, limit, hosts, seen, emittedHosts);
            return ListModule.Choose(pageFilter, trees);
        }

        /// <summary>
        /// Maps each selection kind to the node kind of the same name; a value without a case
        /// throws ArgumentException, so a new selection kind needs a case added here.
        /// </summary>
        internal static OutlineMcpData.OutlineNodeKind toOutlineKind(OutlineMcpData.OutlineSelectionKind k)
        {
            switch (k)
            {
                case OutlineMcpData.OutlineSelectionKind.Field:
                    return OutlineMcpData.OutlineNodeKind.Field;
                case OutlineMcpData.OutlineSelectionKind.Key:
                    return OutlineMcpData.OutlineNodeKind.Key;
                case OutlineMcpData.OutlineSelectionKind.FieldGroup:
                    return OutlineMcpData.OutlineNodeKind.FieldGroup;
                case OutlineMcpData.OutlineSelectionKind.Procedure:
                    return OutlineMcpData.OutlineNodeKind.Procedure;
                case OutlineMcpData.OutlineSelectionKind.Trigger:
                    return OutlineMcpData.OutlineNodeKind.Trigger;
                case OutlineMcpData.OutlineSelectionKind.Event:
                    return OutlineMcpData.OutlineNodeKind.Event;
                case OutlineMcpData.OutlineSelectionKind.EnumValue:
                    return OutlineMcpData.OutlineNodeKind.EnumValue;
                case OutlineMcpData.OutlineSelectionKind.Control:
                    return OutlineMcpData.OutlineNodeKind.Control;
                case OutlineMcpData.OutlineSelectionKind.Action:
                    return OutlineMcpData.OutlineNodeKind.Action;
                case OutlineMcpData.OutlineSelectionKind.View:
                    return OutlineMcpData.OutlineNodeKind.View;
                case OutlineMcpData.OutlineSelectionKind.QueryColumn:
                    return OutlineMcpData.OutlineNodeKind.QueryColumn;
                case OutlineMcpData.OutlineSelectionKind.ReportColumn:
                    return OutlineMcpData.OutlineNodeKind.ReportColumn;
                case OutlineMcpData.OutlineSelectionKind.Permission:
                    return OutlineMcpData.OutlineNodeKind.Permission;
                case OutlineMcpData.OutlineSelectionKind.TriggerEvent:
                    return OutlineMcpData.OutlineNodeKind.TriggerEvent;
                default:
                    throw new System.ArgumentException($"Unhandled OutlineSelectionKind: {k}", nameof(k));
            }
        }

        /// <summary>
        /// Turns the optional predicates of one clause into a PropFilter; each absent option leaves
        /// its predicate off.
        /// </summary>
        internal static PropFilter compilePropFilter(FSharpOption<bool> includeObsolete, FSharpOption<FSharpList<McpProcedureAccess>> access, FSharpOption<FSharpList<McpFieldClass>> fieldClass, FSharpOption<McpEventRole> eventRole, FSharpOption<McpExtensionsMode> extMode)
        {
            // Only an explicit false excludes obsolete members; None or true keeps them.
            var excludeObsolete = includeObsolete != null && !includeObsolete.Value;
            var accessSet = access != null
                ? FSharpValueOption<HashSet<McpProcedureAccess>>.NewValueSome(BodyMatchFilters.ProcedureAccessSetFunc.Instance.Invoke(access.Value))
                : FSharpValueOption<HashSet<McpProcedureAccess>>.ValueNone;
            var fieldClassSet = fieldClass != null
                ? FSharpValueOption<HashSet<McpFieldClass>>.NewValueSome(BodyMatchFilters.FieldClassSetFunc.Instance.Invoke(fieldClass.Value))
                : FSharpValueOption<HashSet<McpFieldClass>>.ValueNone;
            var roleFilter = eventRole != null
                ? FSharpValueOption<McpEventRole>.NewValueSome(eventRole.Value)
                : FSharpValueOption<McpEventRole>.ValueNone;
            // A structural comparison with Some(DeltaOnly), so None or any other mode gives false.
            var extDeltaOnly = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(extMode, FSharpOption<McpExtensionsMode>.Some(McpExtensionsMode.DeltaOnly));
            return new PropFilter(excludeObsolete, accessSet, fieldClassSet, roleFilter, extDeltaOnly);
        }

        /// <summary>
        /// A member is excluded only when obsolete exclusion is on and it carries obsolete info
        /// whose state is Pending, Removed or Moved; any other state, or no info at all, keeps it.
        /// </summary>
        internal static bool isObsoleteExcluded(PropFilter pf, FSharpOption<ObsoleteInfo> obs)
        {
            if (!pf.excludeObsolete)
                return false;
            if (obs == null)
                return false;
            var state = obs.Value.obsoleteState;
            return state.IsPending || state.IsRemoved || state.IsMoved;
        }

        /// <summary>
        /// In delta-only mode a member with no source value is excluded, so only members that carry
        /// one pass; otherwise nothing is excluded here.
        /// </summary>
        internal static bool isExtDeltaExcluded(PropFilter pf, FSharpOption<int> src)
        {
            if (pf.extDeltaOnly)
                return src == null;
            return false;
        }

        /// <summary>
        /// With no access set nothing is excluded; otherwise the procedure scope is converted to
        /// its MCP access value and must be in the set.
        /// </summary>
        internal static bool isAccessExcluded(PropFilter pf, ProcedureScope scope)
        {
            var accessSet = pf.accessSet;
            if (!accessSet.IsSome)
                return false;
            return !accessSet.Value.Contains(McpProcedureAccessModule.toData(scope));
        }

        /// <summary>
        /// With no class set nothing is excluded. A field with no class counts as Normal; for
        /// example, the set {FlowField} excludes a field whose class is absent.
        /// </summary>
        internal static bool isFieldClassExcluded(PropFilter pf, FSharpOption<FieldClass> fc)
        {
            var fieldClassSet = pf.fieldClassSet;
            if (!fieldClassSet.IsSome)
                return false;
            var mcpClass = McpFieldClass.Normal;
            if (fc != null)
            {
                var value = fc.Value;
                if (value.IsFlowField)
                    mcpClass = McpFieldClass.FlowField;
                else if (value.IsFlowFilter)
                    mcpClass = McpFieldClass.FlowFilter;
                else
                    mcpClass = McpFieldClass.Normal;
            }
            return !fieldClassSet.Value.Contains(mcpClass);
        }

        /// <summary>
        /// Publisher and Subscriber each require their flag; Either excludes only a member that is
        /// neither; any other role value excludes nothing.
        /// </summary>
        internal static bool isEventRoleExcluded(PropFilter pf, bool isPublisher, bool isSubscriber)
        {
            var role = pf.eventRole;
            if (!role.IsSome)
                return false;
            switch (role.Value)
            {
                case McpEventRole.Publisher:
                    return !isPublisher;
                case McpEventRole.Subscriber:
                    return !isSubscriber;
                case McpEventRole.Either:
                    return !isPublisher && !isSubscriber;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Leaf nodes are returned unchanged when their kind is allowed, their name matches the
        /// pattern and no applicable predicate excludes them. Container nodes are rebuilt from
        /// their filtered children and return None when no child survives. A None kinds filter
        /// allows every kind, and unlisted node kinds are dropped.
        /// </summary>
        internal static FSharpOption<OutlineTree> filterTree(Regex pattern, FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter, PropFilter pf, bool showGlobalVars, OutlineTree tree)
        {
            bool kindAllowed(OutlineMcpData.OutlineNodeKind kind) => kindsFilter == null || kindsFilter.Value.Contains(kind);
            // On a match the original node is returned, not a rebuilt one.
            FSharpOption<OutlineTree> keepIf(bool condition) => condition ? FSharpOption<OutlineTree>.Some(tree) : null;
            FSharpList<OutlineTree> filterChildren(FSharpList<OutlineTree> children) =>
                ListModule.Choose(FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>.FromConverter(child => filterTree(pattern, kindsFilter, pf, showGlobalVars, child)), children);

            switch (tree)
            {
                case OutlineTree.Field field:
                    var fi = field.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.Field) &&
                        pattern.IsMatch(fi.fieldName) && !isObsoleteExcluded(pf, fi.obsoleteInfo) && !isFieldClassExcluded(pf, fi.fieldClassOption) && !isExtDeltaExcluded(pf, fi.sourceOption));
                case OutlineTree.Key key:
                    var ki = key.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.Key) &&
                        pattern.IsMatch(ki.keyName) && !isExtDeltaExcluded(pf, ki.keySource));
                case OutlineTree.Procedure procedure:
                    var po = procedure.item;
                    // TriggerFlag decides the kind, so kinds [Procedure] never matches triggers
                    // and kinds [Trigger] matches only them.
                    var kind = po.TriggerFlag ? OutlineMcpData.OutlineNodeKind.Trigger : OutlineMcpData.OutlineNodeKind.Procedure;
                    return keepIf(kindAllowed(kind) &&
                        pattern.IsMatch(po.ProcName) && !isObsoleteExcluded(pf, po.ObsoleteData) &&
                        !isAccessExcluded(pf, po.ProcScope) &&
                        !isEventRoleExcluded(pf, po.IsPublisher, po.SubscriberFlag) &&
                        !isExtDeltaExcluded(pf, po.SourceLine));
                case OutlineTree.Event evt:
                    var ev = evt.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.Event) &&
                        pattern.IsMatch(ev.EventName) && !isExtDeltaExcluded(pf, ev.EventSource));
                case OutlineTree.EnumValue enumValue:
                    var en = enumValue.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.EnumValue) &&
                        pattern.IsMatch(en.NameText) && !isObsoleteExcluded(pf, en.ObsoleteState) &&
                        !isExtDeltaExcluded(pf, en.SourceId));
                case OutlineTree.Control control:
                    var ci = control.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.Control) &&
                        pattern.IsMatch(ci.controlName) && !isObsoleteExcluded(pf, ci.obsoleteInfoOption) && !isExtDeltaExcluded(pf, ci.sourceIndexOption));
                case OutlineTree.QueryColumn queryColumn:
                    var qc = queryColumn.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.QueryColumn) &&
                        pattern.IsMatch(qc.columnName) && !isExtDeltaExcluded(pf, qc.sourceIndexOption));
                case OutlineTree.FieldGroup fieldGroup:
                    var fg = fieldGroup.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.FieldGroup) &&
                        pattern.IsMatch(fg.groupName) && !isExtDeltaExcluded(pf, fg.sourceIndexOption));
                case OutlineTree.ReportColumn reportColumn:
                    var rc = reportColumn.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.ReportColumn) &&
                        pattern.IsMatch(rc.ColumnName) && !isExtDeltaExcluded(pf, rc.SourceIndex));
                case OutlineTree.View view:
                    var vi = view.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.View) &&
                        pattern.IsMatch(vi.ViewName) && !isExtDeltaExcluded(pf, vi.SourceIndex));
                case OutlineTree.Permission permission:
                    var pi = permission.item;
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.Permission) &&
                        pattern.IsMatch(pi.TargetName) && !isExtDeltaExcluded(pf, pi.SourceIndex));
                case OutlineTree.TriggerEvent triggerEvent:
                    var tei = triggerEvent.item;
                    // The pattern is tested against the base trigger name with "Event" appended;
                    // any event kind that is not a page trigger is read as a database trigger.
                    var name = tei.eventKind is OutlineTriggerEventKind.PageTrigger pte
                        ? $"{Typex_PageTriggerEvent.ToBaseName(pte.item)}Event"
                        : $"{Typex_DatabaseTriggerEvent.ToBaseName(((OutlineTriggerEventKind.DatabaseTrigger)tei.eventKind).item)}Event";
                    return keepIf(kindAllowed(OutlineMcpData.OutlineNodeKind.TriggerEvent) &&
                        pattern.IsMatch(name) && !isExtDeltaExcluded(pf, tei.sourceIndex));
                case OutlineTree.GlobalVars _:
                    // Global variables ignore kinds, pattern and property predicates; only
                    // showGlobalVars decides whether they stay.
                    return keepIf(showGlobalVars);
                case OutlineTree.Section se:
                    var filteredSection = filterChildren(se._children);
                    // A section left with no children is dropped, so empty headings never appear
                    // in the result.
                    if (filteredSection.IsEmpty) return null;
                    return FSharpOption<OutlineTree>.Some(OutlineTree.NewSection(se._kind, filteredSection));
                case OutlineTree.ChangeSection cs:
                    var filteredChange = filterChildren(cs._children);
                    if (filteredChange.IsEmpty) return null;
                    return FSharpOption<OutlineTree>.Some(OutlineTree.NewChangeSection(cs._verb, cs._anchor, filteredChange, cs._source));
                case OutlineTree.Action ac:
                    // A leaf-shaped action is matched by itself only when the Action kind is
                    // allowed. Otherwise it is treated as a container and survives only through
                    // matching children, so a childless leaf action is dropped when Action is not
                    // requested.
                    if (ac._shape.IsLeaf && kindAllowed(OutlineMcpData.OutlineNodeKind.Action))
                        return keepIf(pattern.IsMatch(ac._name) && !isExtDeltaExcluded(pf, ac._source));
                    var filteredAction = filterChildren(ac._children);
                    if (filteredAction.IsEmpty) return null;
                    return FSharpOption<OutlineTree>.Some(OutlineTree.NewAction(ac._name, ac._shape, filteredAction, ac._source));
                case OutlineTree.ControlGroup cg:
                    var filteredGroup = filterChildren(cg._children);
                    if (filteredGroup.IsEmpty) return null;
                    return FSharpOption<OutlineTree>.Some(OutlineTree.NewControlGroup(cg._name, cg._groupKind, filteredGroup, cg._source));
                case OutlineTree.FieldBlock fb:
                    var filteredBlock = filterChildren(fb._children);
                    if (filteredBlock.IsEmpty) return null;
                    return FSharpOption<OutlineTree>.Some(OutlineTree.NewFieldBlock(fb._field, filteredBlock));
                case OutlineTree.DataItem di:
                    var filteredItem = filterChildren(di._children);
                    if (filteredItem.IsEmpty) return null;
                    return FSharpOption<OutlineTree>.Some(OutlineTree.NewDataItem(di._name, di._tableName, filteredItem, di._source));
                default:
                    return null;
            }
        }

        /// Compile selection clauses once before any file loop. If there are no clauses,
        /// a single clause that matches all members is synthesized.
        internal static FSharpResult<FSharpList<CompiledClause>, string> compileClauses(FSharpOption<FSharpList<OutlineMcpData.SelectionClause>> selection, FSharpOption<McpExtensionsMode> extMode)
        {
            // An empty clause list is handled the same as no selection.
            if (selection != null && !selection.Value.IsEmpty)
            {
                FSharpFunc<OutlineMcpData.SelectionClause, FSharpResult<CompiledClause, string>> compileClause = new BodyMatchFilters.SelectionClauseCompiler(extMode);
                var compiled = ListModule.Map(compileClause, selection.Value);
                // If any clause fails to compile, the first error is returned and no clauses are
                // kept.
                var error = OutlineQueryHelpers.FirstClauseError(compiled);
                if (error != null)
                    return FSharpResult<FSharpList<CompiledClause>, string>.NewError(error.Value);
                // Past the error check, Choose reduces the compiled results to the clauses
                // themselves.
                return FSharpResult<FSharpList<CompiledClause>, string>.NewOk(ListModule.Choose<FSharpResult<CompiledClause, string>, CompiledClause>(BodyMatchFilters.CompiledClauseOption.Instance, compiled));
            }
            // The synthesized clause uses the match-all pattern and a PropFilter built only from
            // extMode, so delta-only extension filtering still applies when no selection is given.
            var matchAll = new CompiledClause(matchAllMembers, null, compilePropFilter(null, null, null, null, extMode), null, null, FSharpList<McpExpand>.Empty);
            return FSharpResult<FSharpList<CompiledClause>, string>.NewOk(FSharpList<CompiledClause>.Cons(matchAll, FSharpList<CompiledClause>.Empty));
        }

        /// <summary>
        /// Each clause is paired with its list position through ListModule.Indexed before the
        /// helper filters the tree, using the shared dictionary keyed by member.
        /// </summary>
        internal static FSharpOption<OutlineTree> filterTreeMulti(FSharpList<CompiledClause> clauses, bool showGlobalVars, Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes, OutlineTree tree) =>
            OutlineQueryHelpers.FilterOutlineTree(showGlobalVars, clauseMatchIndexes, ListModule.Indexed(clauses), tree);

        /// Does any clause target procedure bodies?
        internal static bool bodyFilterTargetsProcedures(FSharpList<CompiledClause> compiledClauses) =>
            OutlineQueryHelpers.AnyBodyFilterTargetsProcs(compiledClauses);

        internal static FSharpList<OutlineTree> augmentAndFilterTree(FSharpList<CompiledClause> compiledClauses, FSharpMap<int, Tuple<FSharpList<BodyMatchLine>, BodyFilterReport>> allBodyData, FSharpList<OutlineTree> trees)
        {
            // Whether any clause targets procedure bodies is computed once here, not for every
            // node.
            var bodyFilterAppliesToProcs = bodyFilterTargetsProcedures(compiledClauses);
            FSharpFunc<OutlineTree, FSharpOption<OutlineTree>> bodyFilter = new BodyMatchFilters.BodyFilterOutlineFilter(compiledClauses, allBodyData, bodyFilterAppliesToProcs);
            // The body filter gets the clauses, the body-match data keyed by int and that flag;
            // top-level trees for which it returns None are dropped.
            return ListModule.Choose(bodyFilter, trees);
        }

        /// Build the detailGroups projection map, keyed by MemberKey.
        internal static Dictionary<AlOutlineWriter.MemberKey, Tuple<FSharpOption<FSharpList<McpDetailGroup>>, FSharpList<McpExpand>>> buildProjectionMap(FSharpList<CompiledClause> clauses, Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes, FSharpList<OutlineTree> trees)
        {
            // The helper fills this dictionary in place for each top-level tree, walking them in
            // list order.
            var result = new Dictionary<AlOutlineWriter.MemberKey, Tuple<FSharpOption<FSharpList<McpDetailGroup>>, FSharpList<McpExpand>>>();
            foreach (var row in trees)
                OutlineQueryHelpers.CollectMemberBreakdowns(clauses, clauseMatchIndexes, result, row);
            return result;
        }

        /// Does any clause targeting a node of the given kind also carry the given DetailGroup?
        internal static bool kindHasDetailGroup(FSharpList<CompiledClause> clauses, OutlineMcpData.OutlineNodeKind k, McpDetailGroup g)
        {
            // Only clauses that cover the kind are kept before asking whether any of them carries
            // the detail group.
            FSharpFunc<CompiledClause, bool> coversKind = new BodyMatchFilters.NodeKindFilter(k);
            var hits = ListModule.Filter(coversKind, clauses);
            return OutlineQueryHelpers.AnyClauseHasDetailGroup(g, hits);
        }

        /// Does any clause targeting a node of the given kind also carry the given Expand?
        internal static bool kindHasExpand(FSharpList<CompiledClause> clauses, OutlineMcpData.OutlineNodeKind k, McpExpand g)
        {
            // Same narrowing as kindHasDetailGroup, but the remaining clauses are checked for the
            // expand value.
            FSharpFunc<CompiledClause, bool> coversKind = new BodyMatchFilters.NodeKindPredicate(k);
            var hits = ListModule.Filter(coversKind, clauses);
            return OutlineQueryHelpers.AnyClauseHasExpand(g, hits);
        }
    }
}
