using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Vallavan.Index.Symbol;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;

namespace Telemetry;

internal static partial class PaletteData
{
    static Tuple<T1, T2> T<T1, T2>(T1 a, T2 b) => new(a, b);

    /// <summary>Sets every table once, in the order the readers depend on: the object types before the words
    /// and completions built from them, the union cases before the subtypes.</summary>
    static PaletteData()
    {
        ObjectTypes = ListModule.OfArray(Enum.GetValues<ObjectType>());
        CommandNames = ListModule.Map(FSharpFunc<ObjectType, string>.FromConverter(Typex_ObjectType.CanonicalName), ObjectTypes);
        // Every type by its lower-case keyword, then the short forms people type.
        ObjectTypeNames = ListModule.OfSeq(ObjectTypes.Select(type => T(Typex_ObjectType.CanonicalName(type).ToLowerInvariant(), type))
            .Concat([T("cu", ObjectType.Codeunit), T("tableext", ObjectType.TableExtension), T("pageext", ObjectType.PageExtension),
                T("reportext", ObjectType.ReportExtension), T("enumext", ObjectType.EnumExtension), T("permset", ObjectType.PermissionSet)]));
        // One letter is a type only in front of an id: t18, p21, cu80 is already a word.
        DefaultObjectTypeNames = ListModule.OfArray([T("t", ObjectType.Table), T("p", ObjectType.Page), T("r", ObjectType.Report),
            T("c", ObjectType.Codeunit), T("q", ObjectType.Query), T("x", ObjectType.XmlPort), T("e", ObjectType.Enum)]);
        // A kind word, then the rest after a space or straight before a digit: "cu sales", "t18".
        IdentifierRegex = new Regex(@"^\s*(?<word>[A-Za-z]+)(?:\s+|(?=\d))(?<rest>\S.*?)\s*$", RegexOptions.Compiled);
        // Ids, ranges and lists of them: 18, 50000..50100, 18,27|36.
        WordRegex = new Regex(@"^\s*(?:\d+|\d*\.\.\d*)(?:\s*[,|]\s*(?:\d+|\d*\.\.\d*))*\s*$", RegexOptions.Compiled);
        // An AL object literal: Codeunit::"Sales-Post", Database::Customer, Page::21.
        NumberRegex = new Regex(@"^\s*(?<type>[A-Za-z]+)::\s*(?:(?<id>\d+)|""(?<name>[^""]*)""|(?<name>[\w.]+))\s*$", RegexOptions.Compiled);
        // The header line of an object in the old text format: OBJECT Table 18 Customer.
        StringRegex = new Regex(@"^\s*OBJECT\s+(?<type>[A-Za-z]+)\s+(?<id>\d+)\s+(?<name>.+?)\s*$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        // A web client address that opens an object: ...?company=CRONUS&page=21.
        SymbolRegex = new Regex(@"^\s*https?://\S*[?&](?<type>page|report|table|query|codeunit|xmlport)=(?<id>\d+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        // The bonus by module distance: the edited module, its direct dependencies, and one further step.
        ScoreWeights = [30, 20, 10];
        SymbolIdCache = new ConditionalWeakTable<WorkspaceSymbolIndex, Dictionary<Guid, int>>();
        FlagLabels = ListModule.OfArray([
            T(PaletteFlagId.Obsolete, "Obsolete: scheduled for removal"), T(PaletteFlagId.Internal, "Access = Internal"),
            T(PaletteFlagId.Local, "Local to its object"), T(PaletteFlagId.SingleInstance, "SingleInstance = true"),
            T(PaletteFlagId.Sealed, "Extensible = false"), T(PaletteFlagId.Global, "DataPerCompany = false"),
            T(PaletteFlagId.Temporary, "Temporary table or source"), T(PaletteFlagId.External, "TableType other than Normal"),
            T(PaletteFlagId.Api, "QueryType = API"), T(PaletteFlagId.ProcessingOnly, "ProcessingOnly = true"),
            T(PaletteFlagId.NoRequestPage, "UseRequestPage = false"), T(PaletteFlagId.FlowField, "FieldClass = FlowField"),
            T(PaletteFlagId.FlowFilter, "FieldClass = FlowFilter"), T(PaletteFlagId.Publisher, "An event publisher"),
            T(PaletteFlagId.Subscriber, "An event subscriber")]);
        UnionCases = FSharpType.GetUnionCases(typeof(CodeunitSubtype), null);
        CodeunitSubtypes = ListModule.Filter(PaletteFlags.NonDefaultSubtypeFilter.Instance,
            ListModule.Map(PaletteFlags.CodeunitSubtypeFactory.Instance, ListModule.OfArray(UnionCases)));
        Keywords = ListModule.OfArray(["Card", "List", "Document", "Worksheet", "ListPlus", "CardPart", "ListPart", "RoleCenter",
            "StandardDialog", "ConfirmationDialog", "NavigatePage", "HeadlinePart", "API", "PromptDialog", "UserControlHost", "ReportPreview", "XmlPort"]);
        // Members are listed under every name, so the pattern matches every name.
        TokenRegex = new Regex("", RegexOptions.Compiled);
        SymbolKinds = [SymbolKind.Procedure, SymbolKind.Event, SymbolKind.Trigger, SymbolKind.Field, SymbolKind.FieldGroup, SymbolKind.Key,
            SymbolKind.Control, SymbolKind.Action, SymbolKind.View, SymbolKind.ReportDataItem, SymbolKind.ReportColumn,
            SymbolKind.QueryDataItem, SymbolKind.QueryColumn, SymbolKind.QueryFilter, SymbolKind.EnumValue,
            SymbolKind.XmlPortTableElement, SymbolKind.XmlPortTextElement, SymbolKind.XmlPortFieldElement,
            SymbolKind.XmlPortTextAttribute, SymbolKind.XmlPortFieldAttribute];
        SymbolKindList = ImmutableArray.Create(SymbolKinds);
        // Attributes through which the platform or the test runner calls a procedure.
        ReservedNames = new HashSet<string>(["Test", "ConfirmHandler", "MessageHandler", "ModalPageHandler", "PageHandler", "ReportHandler",
            "RequestPageHandler", "StrMenuHandler", "HyperlinkHandler", "SendNotificationHandler", "RecallNotificationHandler",
            "SessionSettingsHandler", "FilterPageHandler", "ServiceEnabled", "EventSubscriber", "BusinessEvent", "IntegrationEvent",
            "InternalEvent", "ExternalBusinessEvent"], StringComparer.OrdinalIgnoreCase);
        QueryRegex = new Regex(@"\s+", RegexOptions.Compiled);
        DefaultFilter = new PaletteFilter(SetModule.Empty<ObjectType>(), SetModule.Empty<PaletteMemberKind>(), FSharpList<string>.Empty,
            SetModule.Empty<PaletteOrigin>(), FSharpList<string>.Empty, true, SetModule.Empty<PaletteMemberKind>(),
            SetModule.Empty<PaletteFlagId>(), false, FSharpList<string>.Empty, FSharpList<string>.Empty);
        static Tuple<string, string, FSharpList<PaletteMemberKind>> G(string word, string title, params PaletteMemberKind[] kinds) =>
            new(word, title, ListModule.OfArray(kinds));
        MemberKindGroups = ListModule.OfArray([
            G("procedure", "Procedures", PaletteMemberKind.Procedure, PaletteMemberKind.EventPublisher, PaletteMemberKind.EventSubscriber),
            G("event", "Events", PaletteMemberKind.Event, PaletteMemberKind.TriggerEvent), G("trigger", "Triggers", PaletteMemberKind.Trigger),
            G("field", "Fields", PaletteMemberKind.Field), G("fieldgroup", "Field groups", PaletteMemberKind.FieldGroup),
            G("key", "Keys", PaletteMemberKind.Key), G("control", "Controls", PaletteMemberKind.Control),
            G("action", "Actions", PaletteMemberKind.Action), G("view", "Views", PaletteMemberKind.View),
            G("dataitem", "Data items", PaletteMemberKind.DataItem), G("column", "Columns", PaletteMemberKind.Column),
            G("filter", "Filters", PaletteMemberKind.Filter), G("value", "Enum values", PaletteMemberKind.Value),
            G("element", "Elements", PaletteMemberKind.Element)]);
        // The kind checkboxes: every object type by its keyword, then every member-kind word.
        Completions = ListModule.OfSeq(ObjectTypes
            .Select(type => new PaletteCompletion(PaletteCompletionGroup.ObjectKinds, Typex_ObjectType.CanonicalName(type).ToLowerInvariant(), Typex_ObjectType.CanonicalName(type)))
            .Concat(MemberKindGroups.Select(group => new PaletteCompletion(PaletteCompletionGroup.MemberKinds, group.Item1, group.Item2))));
        MemberEntries = ListModule.OfArray([new Tuple<string, PaletteMemberKind, string>("publisher", PaletteMemberKind.EventPublisher, "Event publishers"),
            new Tuple<string, PaletteMemberKind, string>("subscriber", PaletteMemberKind.EventSubscriber, "Event subscribers")]);
        // key:value or key:"two words", standing on its own.
        MemberRegex = new Regex(@"(?<=^|\s)(?<key>[A-Za-z]+):(?:""(?<value>[^""]*)""|(?<value>[^\s""]+))(?=\s|$)", RegexOptions.Compiled);
        // A token that a space has closed, at the start of the text.
        ArgumentRegex = new Regex(@"^\s*(?<key>[A-Za-z]+):(?:""(?<value>[^""]*)""|(?<value>[^\s""]+))\s+", RegexOptions.Compiled);
        // The token still being typed at the end of the text: k:, k:ta, k:"two wo.
        CompletionRegex = new Regex(@"(?:^|\s)(?<key>[A-Za-z]+):(?<value>""[^""]*|[^\s""]*)$", RegexOptions.Compiled);
    }
}
