/*
 * Sorts index search results into palette member categories, and decides which members take part
 * in usage checks. Procedures are checked first, so event publishers and subscribers get their own
 * category before the plain symbol-kind mapping applies. Procedures that carry a reserved
 * attribute name are treated as entry points. The regex, the kind lists and the reserved names all
 * come from PaletteData.
 */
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

public static partial class PaletteMemberIndex
{
    internal static Regex matchAll => PaletteData.TokenRegex;

    internal static ImmutableArray<SymbolKind> memberKinds => PaletteData.SymbolKindList;

    internal static SymbolKind[] MemberKindArray => PaletteData.SymbolKinds;

    /// <summary>
    /// Order matters: the two ProcedureIndex cases must come before the symbol-kind cases, or a
    /// publisher or subscriber would fall into Procedure. Several kinds share one category, for
    /// example Field, FieldModify and SystemField all give Field. Any kind not listed gives Other.
    /// </summary>
    internal static PaletteMemberKind describe(SymbolKind kind, ObjectIndexSearchResult<SymbolContext> item) => item switch
    {
        ObjectIndexSearchResult<SymbolContext>.ProcedureIndex x when x.Item1.IsEventPublisher => PaletteMemberKind.EventPublisher,
        ObjectIndexSearchResult<SymbolContext>.ProcedureIndex x2 when x2.Item1.IsEventSubscriber => PaletteMemberKind.EventSubscriber,
        _ when kind is SymbolKind.Procedure => PaletteMemberKind.Procedure,
        _ when kind is SymbolKind.Event => PaletteMemberKind.Event,
        _ when kind is SymbolKind.Trigger => PaletteMemberKind.Trigger,
        _ when kind is SymbolKind.Field or SymbolKind.FieldModify or SymbolKind.SystemField => PaletteMemberKind.Field,
        _ when kind is SymbolKind.FieldGroup => PaletteMemberKind.FieldGroup,
        _ when kind is SymbolKind.Key => PaletteMemberKind.Key,
        _ when kind is SymbolKind.Control or SymbolKind.ControlModify => PaletteMemberKind.Control,
        _ when kind is SymbolKind.Action or SymbolKind.ActionModify => PaletteMemberKind.Action,
        _ when kind is SymbolKind.View or SymbolKind.AnalysisView => PaletteMemberKind.View,
        _ when kind is SymbolKind.ReportDataItem or SymbolKind.ReportDataItemModify or SymbolKind.QueryDataItem => PaletteMemberKind.DataItem,
        _ when kind is SymbolKind.ReportColumn or SymbolKind.QueryColumn => PaletteMemberKind.Column,
        _ when kind is SymbolKind.QueryFilter => PaletteMemberKind.Filter,
        _ when kind is SymbolKind.XmlPortTableElement or SymbolKind.XmlPortTextElement or SymbolKind.XmlPortFieldElement or SymbolKind.XmlPortTextAttribute or SymbolKind.XmlPortFieldAttribute => PaletteMemberKind.Element,
        _ when kind is SymbolKind.EnumValue => PaletteMemberKind.Value,
        _ when kind is SymbolKind.TriggerEvent => PaletteMemberKind.TriggerEvent,
        _ => PaletteMemberKind.Other
    };

    internal static HashSet<string> entryPointAttributes => PaletteData.ReservedNames;

    /// <summary>
    /// For a procedure, this is true only when all three hold: it is not an event subscriber, it
    /// has no reserved attribute, and it is either not global or its node fails the
    /// implementsInterface predicate. Any non-procedure result counts only when the kind is Field
    /// or EnumValue.
    /// </summary>
    internal static bool checksUsages(FSharpFunc<ObjectSymbolIndexNode, bool> implementsInterface, SymbolKind kind, ObjectSymbolIndexNode node, ObjectIndexSearchResult<SymbolContext> item) => item is ObjectIndexSearchResult<SymbolContext>.ProcedureIndex x ? !x.Item1.IsEventSubscriber && !HasEntryPointAttribute(x.Item1.Annotations) && (!x.Item1.Scope.IsGlobal || !implementsInterface.Invoke(node)) : kind is SymbolKind.Field or SymbolKind.EnumValue;

    /// <summary>
    /// Compares each annotation's identifier name against the reserved set and stops at the first
    /// hit. An empty list returns false.
    /// </summary>
    internal static bool HasEntryPointAttribute(FSharpList<AnnotationSymbolNode<SymbolContext>> list)
    {
        for (var enumerator = ((IEnumerable<AnnotationSymbolNode<SymbolContext>>)list).GetEnumerator(); enumerator.MoveNext(); )
        {
            if (entryPointAttributes.Contains(enumerator.Current.Annotation.Identifier.Name))
            {
                return true;
            }
        }
        return false;
    }
}
