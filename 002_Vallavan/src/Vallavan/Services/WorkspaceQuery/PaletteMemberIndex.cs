using System.Collections.Immutable;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Telemetry;

namespace Vallavan.Services.WorkspaceQuery;

public static class PaletteMemberIndex
{
    internal static Regex matchAll => PaletteData.TokenRegex;

    internal static ImmutableArray<SymbolKind> memberKinds => PaletteData.SymbolKindList;

    internal static SymbolKind[] MemberKindArray => PaletteData.SymbolKinds;

    /// <summary>
    /// Event publisher and subscriber checks come before the kind cases, so a procedure carrying
    /// those flags is not reported as a plain Procedure.
    /// </summary>
    internal static PaletteMemberKind describe(SymbolKind kind, ObjectIndexSearchResult<SymbolContext> item) => item switch
    {
        ObjectIndexSearchResult<SymbolContext>.ProcedureIndex x when x.Item1.IsEventPublisher => PaletteMemberKind.EventPublisher,
        ObjectIndexSearchResult<SymbolContext>.ProcedureIndex x2 when x2.Item1.IsEventSubscriber => PaletteMemberKind.EventSubscriber,
        _ when kind is SymbolKind.Procedure => PaletteMemberKind.Procedure,
        _ when kind is SymbolKind.Event => PaletteMemberKind.Event,
        _ when kind is SymbolKind.Trigger => PaletteMemberKind.Trigger,
        _ when kind is SymbolKind.Global or SymbolKind.Field => PaletteMemberKind.Field,
        _ when kind is SymbolKind.FieldGroup => PaletteMemberKind.FieldGroup,
        _ when kind is SymbolKind.Key => PaletteMemberKind.Key,
        _ when kind is SymbolKind.Control or SymbolKind.ControlGroup => PaletteMemberKind.Control,
        _ when kind is SymbolKind.Action or SymbolKind.ActionGroup => PaletteMemberKind.Action,
        _ when kind is SymbolKind.View or SymbolKind.ViewGroup => PaletteMemberKind.View,
        _ when kind is SymbolKind.DataItem or SymbolKind.DataItemGroup or SymbolKind.QueryDataItem => PaletteMemberKind.DataItem,
        _ when kind is SymbolKind.Column or SymbolKind.ColumnGroup => PaletteMemberKind.Column,
        _ when kind is SymbolKind.Filter => PaletteMemberKind.Filter,
        _ when kind is SymbolKind.QueryElement or SymbolKind.ReportElement or SymbolKind.ReportElementGroup or SymbolKind.TestRunnerElement or SymbolKind.TestRunnerElementGroup => PaletteMemberKind.Element,
        _ when kind is SymbolKind.Value => PaletteMemberKind.Value,
        _ when kind is SymbolKind.FieldCall => PaletteMemberKind.Field,
        _ when kind is SymbolKind.TriggerEvent => PaletteMemberKind.TriggerEvent,
        _ => PaletteMemberKind.Other
    };

    internal static HashSet<string> entryPointAttributes => PaletteData.ReservedNames;

    /// <summary>
    /// Procedures need usage checks unless they are event subscribers, carry an entry-point
    /// attribute, or are global on a node that implements an interface, since such procedures can
    /// be reached from outside. Other results are checked only for Global and Value kinds.
    /// </summary>
    internal static bool checksUsages(FSharpFunc<ObjectSymbolIndexNode, bool> implementsInterface, SymbolKind kind, ObjectSymbolIndexNode node, ObjectIndexSearchResult<SymbolContext> item) => item is ObjectIndexSearchResult<SymbolContext>.ProcedureIndex x ? !x.Item1.IsEventSubscriber && !HasEntryPointAttribute(x.Item1.Annotations) && (!x.Item1.IsGlobal || !implementsInterface.Invoke(node)) : kind is SymbolKind.Global or SymbolKind.Value;

    /// <summary>
    /// The match is on the annotation identifier name against the reserved set; the first hit
    /// returns true, and an empty list returns false.
    /// </summary>
    internal static bool HasEntryPointAttribute(FSharpList<AnnotationSymbolNode<SymbolContext>> list)
    {
        for (var enumerator = list.GetEnumerator(); enumerator.MoveNext(); )
        {
            if (entryPointAttributes.Contains(enumerator.Current.Annotation.Identifier.Name))
            {
                return true;
            }
        }
        return false;
    }
}
