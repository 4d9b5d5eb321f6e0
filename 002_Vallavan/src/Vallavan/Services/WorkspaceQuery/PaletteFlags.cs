/*
 * Derives short display flags for objects and their members from indexed symbol properties. Each
 * flag pairs a flag id, a lowercase label and a one-line description. Labels built from names
 * split camel case with a middle dot, so "ProcessingOnly" becomes "processing·only". ofObject
 * reads object properties through two small function objects that wrap booleanProperty and
 * enumProperty around one node. ofMember handles procedure and field search results. Flags are
 * appended in a fixed order, which is the order callers receive them in.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using System.Text.RegularExpressions;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Microsoft.FSharp.Reflection;
    using Vallavan.Index.Symbol;
    using Vallavan.Syntax;

    /// <summary>
    /// The flag view of an object (<c>Codeunit.Subtype</c>, <c>Table.TableType</c>, <c>Page.ProcessingOnly</c>, ...)
    /// and of a field class or event (<c>FlowField</c>, <c>publisher</c>).
    /// </summary>
    [RequireQualifiedAccess]
    public static partial class PaletteFlags
    {
        /// <summary>
        /// Builds the obsolete flag, the only flag in this class created with true as its last
        /// argument. A state printing as "PendingMove" gets the label "pending·move", and `what` is
        /// only used in the description.
        /// </summary>
        internal static PaletteFlag obsolete(ObsoleteState state, string what) =>
            new(PaletteFlagId.Obsolete, Regex.Replace($"{state}".Trim(), "(?<=[a-z])(?=[A-Z])", "·").ToLowerInvariant(),
                $"ObsoleteState = {state}: {what} is scheduled for removal",
                true);

        /// <summary>
        /// The flags, each with its label.
        /// </summary>
        public static FSharpList<Tuple<PaletteFlagId, string>> isFlags
        {
            // Returns the list held by PaletteData unchanged; nothing here builds or caches it.
            get { return global::Telemetry.PaletteData.FlagLabels; }
        }

        /// <summary>
        /// Every value <c>Codeunit.Subtype</c> takes, built from the syntax tree's own
        /// cases.
        /// </summary>
        public static FSharpList<CodeunitSubtype> subtypes
        {
            // Returns the list held by PaletteData unchanged.
            get { return global::Telemetry.PaletteData.CodeunitSubtypes; }
        }

        /// <summary>
        /// Returns the union case array held by PaletteData unchanged.
        /// </summary>
        internal static UnionCaseInfo[] CodeunitSubtypeCases
        {
            get { return global::Telemetry.PaletteData.UnionCases; }
        }

        /// <summary>
        /// The values the page types are declared with, case for case.
        /// </summary>
        public static FSharpList<string> pageTypes
        {
            // Returns the list held by PaletteData unchanged.
            get { return global::Telemetry.PaletteData.Keywords; }
        }

        /// <summary>
        /// Yields None in two cases: when the property is absent, and when it is present but not a
        /// boolean property. Callers cannot tell these two cases apart.
        /// </summary>
        internal static FSharpOption<bool> booleanProperty(ObjectSymbolIndexNode node, string name)
        {
            FSharpOption<PropertySymbolNode<SymbolContext>> p = node.TryGetProperty(name);
            if (p == null) { return null; }
            Property property = p.Value.Node;
            if (property is Property.BooleanProperty booleanProperty)
            {
                var t = booleanProperty.Item;
                // The boolean value is the second element of the property's tuple.
                return FSharpOption<bool>.Some(t.Item2);
            }
            return null;
        }

        /// <summary>
        /// Works like booleanProperty, but for enum literal properties. It returns the literal text
        /// as written, without trimming or changing its case.
        /// </summary>
        internal static FSharpOption<string> enumProperty(ObjectSymbolIndexNode node, string name)
        {
            FSharpOption<PropertySymbolNode<SymbolContext>> p = node.TryGetProperty(name);
            if (p == null) { return null; }
            Property property = p.Value.Node;
            if (property is Property.EnumLiteralProperty enumLiteralProperty)
            {
                var t = enumLiteralProperty.Item;
                return FSharpOption<string>.Some(t.Item2);
            }
            return null;
        }

        /// <summary>
        /// Collects object-level flags into a ListCollector, which must be closed once at the end.
        /// Property tests compare the option against an exact Some value, so a property that is
        /// absent or of the wrong kind never adds a flag. None of the property checks look at the
        /// object type, so only the page type check is limited to one kind of object.
        /// </summary>
        public static FSharpList<PaletteFlag> ofObject(ObjectSymbolIndexNode node)
        {
            ListCollector<PaletteFlag> c = default;
            FSharpFunc<string, FSharpOption<bool>> booleanOf = new BooleanPropertyGetter(node);
            FSharpFunc<string, FSharpOption<string>> enumOf = new EnumPropertyGetter(node);
            // The Normal subtype adds no flag; only the other subtypes are shown.
            if (node.TryCodeunitSubtype() is { Value: { IsNormal: false } subtype })
            {
                string n = $"{subtype}";
                string text = Regex.Replace(n.Trim(), "(?<=[a-z])(?=[A-Z])", "·").ToLowerInvariant();
                string format = $"Subtype = {n}";
                PaletteFlag flag = new(PaletteFlagId.NewSubtype(subtype), text, format, false);
                c.Add(flag);
            }
            if (node.ObjectType == ObjectType.Page)
            {
                // An empty PageType string is skipped, as is an absent one.
                if (enumOf.Invoke("PageType") is { Value: var pageType } && pageType != "")
                {
                    // The id uses the plain lowercase name while the label splits it. For
                    // "ListPart", the id gets "listpart" and the label gets "list·part".
                    string name = pageType.ToLowerInvariant();
                    string text = Regex.Replace(pageType.Trim(), "(?<=[a-z])(?=[A-Z])", "·").ToLowerInvariant();
                    string format = $"PageType = {pageType}";
                    PaletteFlag flag = new(PaletteFlagId.NewPageType(name), text, format, false);
                    c.Add(flag);
                }
            }
            // Structural equality on options means Some(true) matches, while None and Some(false)
            // do not.
            if (HashIdentity.Structural<FSharpOption<bool>>().Equals(new FSharpOption<bool>(true), booleanOf.Invoke("ProcessingOnly")))
            {
                PaletteFlag flag = new(PaletteFlagId.ProcessingOnly, "no·print",
                    "ProcessingOnly = true: the report prints nothing", false);
                c.Add(flag);
            }
            // Only an explicit false counts here, so a report without UseRequestPage gets no flag.
            if (HashIdentity.Structural<FSharpOption<bool>>().Equals(new FSharpOption<bool>(false), booleanOf.Invoke("UseRequestPage")))
            {
                PaletteFlag flag = new(PaletteFlagId.NoRequestPage, "no·request",
                    "UseRequestPage = false: the report shows no request page", false);
                c.Add(flag);
            }
            // Only an explicit false adds this flag; a missing DataPerCompany adds none.
            if (HashIdentity.Structural<FSharpOption<bool>>().Equals(new FSharpOption<bool>(false), booleanOf.Invoke("DataPerCompany")))
            {
                PaletteFlag flag = new(PaletteFlagId.Global, "global", "DataPerCompany = false: one set of data for every company", false);
                c.Add(flag);
            }
            if (HashIdentity.Structural<FSharpOption<bool>>().Equals(new FSharpOption<bool>(true), booleanOf.Invoke("SingleInstance")))
            {
                PaletteFlag flag = new(PaletteFlagId.SingleInstance, "singleton", "SingleInstance = true: one instance per session", false);
                c.Add(flag);
            }
            // Only an explicit false adds this flag; a missing Extensible adds none.
            if (HashIdentity.Structural<FSharpOption<bool>>().Equals(new FSharpOption<bool>(false), booleanOf.Invoke("Extensible")))
            {
                PaletteFlag flag = new(PaletteFlagId.Sealed, "sealed", "Extensible = false: the object cannot be extended", false);
                c.Add(flag);
            }
            // Access uses the same Internal flag id that ofMember uses for internal procedures.
            if (enumPropertyIs(enumOf, "Access", "Internal"))
            {
                PaletteFlag flag = new(PaletteFlagId.Internal, "internal", "Access = Internal: not accessible outside its app", false);
                c.Add(flag);
            }
            // Temporary and External exclude each other. Once an object counts as temporary, its
            // TableType is not examined for the external flag.
            if (node.IsTableTypeTemporary || HashIdentity.Structural<FSharpOption<bool>>().Equals(new FSharpOption<bool>(true), booleanOf.Invoke("SourceTableTemporary")))
            {
                PaletteFlag flag = new(PaletteFlagId.Temporary, "temp", "Temporary: no data in the database", false);
                c.Add(flag);
            }
            else
            {
                // Any TableType other than "Normal", compared without regard to case, is labelled
                // external. An absent TableType adds nothing.
                if (enumOf.Invoke("TableType") is { Value: var tableType }
                    && !string.Equals(tableType, "Normal", StringComparison.OrdinalIgnoreCase))
                {
                    string description = $"TableType = {tableType}: the data comes from outside Business Central";
                    PaletteFlag flag = new(PaletteFlagId.External, "external", description, false);
                    c.Add(flag);
                }
            }
            if (enumPropertyIs(enumOf, "QueryType", "API"))
            {
                PaletteFlag flag = new(PaletteFlagId.Api, "api", "QueryType = API: the query is an API endpoint", false);
                c.Add(flag);
            }
            // Only a state other than No adds the flag; the description names the object.
            if (node.TryObsoleteState() is { Value: { IsNo: false } state })
            {
                PaletteFlag flag = obsolete(state, "the object");
                c.Add(flag);
            }
            // Closing the collector produces the immutable list in the order the flags were added.
            return c.Close();
        }

        /// <summary>
        /// Only procedure and field results produce flags. Every other kind of search result
        /// returns the empty list.
        /// </summary>
        public static FSharpList<PaletteFlag> ofMember(ObjectIndexSearchResult<SymbolContext> item)
        {
            ListCollector<PaletteFlag> c = default;
            if (item is ObjectIndexSearchResult<SymbolContext>.ProcedureIndex procedure)
            {
                ProcedureSymbolNode<SymbolContext> node = procedure.Item1;
                // Publisher and subscriber are checked separately, so one procedure can carry both
                // flags.
                if (node.IsEventPublisher)
                {
                    PaletteFlag flag = new(PaletteFlagId.Publisher, "publisher", "An event publisher", false);
                    c.Add(flag);
                }
                if (node.IsEventSubscriber)
                {
                    PaletteFlag flag = new(PaletteFlagId.Subscriber, "subscriber", "An event subscriber", false);
                    c.Add(flag);
                }
                // Local takes precedence: internal is only tested when the scope is not local, so
                // at most one scope flag appears.
                if (node.Scope.IsLocal)
                {
                    PaletteFlag flag = new(PaletteFlagId.Local, "local", "Local to its object", false);
                    c.Add(flag);
                }
                else if (node.Scope.IsInternal)
                {
                    PaletteFlag flag = new(PaletteFlagId.Internal, "internal", "Internal to its app", false);
                    c.Add(flag);
                }
                return c.Close();
            }
            else if (item is ObjectIndexSearchResult<SymbolContext>.FieldIndex field)
            {
                FieldSymbolNode<SymbolContext> node = field.Item1;
                // The field class tests are exclusive, so at most one of FlowField and FlowFilter
                // is added.
                if (node.FieldClass.IsFlowField)
                {
                    PaletteFlag flag = new(PaletteFlagId.FlowField, "flow·field", "FieldClass = FlowField", false);
                    c.Add(flag);
                }
                else if (node.FieldClass.IsFlowFilter)
                {
                    PaletteFlag flag = new(PaletteFlagId.FlowFilter, "flow·filter", "FieldClass = FlowFilter", false);
                    c.Add(flag);
                }
                // Uses F# generic equality against ObsoleteState.No; any other state adds the
                // obsolete flag naming the field.
                if (!node.ObsoleteState.Equals(ObsoleteState.No, LanguagePrimitives.GenericEqualityComparer))
                {
                    PaletteFlag flag = obsolete(node.ObsoleteState, "the field");
                    c.Add(flag);
                }
                return c.Close();
            }
            return FSharpList<PaletteFlag>.Empty;
        }

        /// <summary>
        /// Turns a union case description into a CodeunitSubtype value by building that case with
        /// an empty field array. This only fits cases that carry no data.
        /// </summary>
        internal sealed class CodeunitSubtypeFactory : FSharpFunc<UnionCaseInfo, CodeunitSubtype>
        {
            internal CodeunitSubtypeFactory() { }

            public override CodeunitSubtype Invoke(UnionCaseInfo @case)
            {
                return (CodeunitSubtype)FSharpValue.MakeUnion(@case, Array.Empty<object>(), null);
            }

            /// <summary>
            /// One shared stateless instance, so no new allocation is needed per use.
            /// </summary>
            internal static readonly PaletteFlags.CodeunitSubtypeFactory Instance = new();
        }

        /// <summary>
        /// A predicate that is true for every subtype except Normal, the same test ofObject applies
        /// inline.
        /// </summary>
        internal sealed class NonDefaultSubtypeFilter : FSharpFunc<CodeunitSubtype, bool>
        {
            internal NonDefaultSubtypeFilter() { }

            public override bool Invoke(CodeunitSubtype subtype)
            {
                return subtype.IsNormal == false;
            }

            internal static readonly PaletteFlags.NonDefaultSubtypeFilter Instance = new();
        }

        /// <summary>
        /// Captures one node so that property lookups can be made by name alone as an F# function;
        /// ofObject creates one per call.
        /// </summary>
        internal sealed class BooleanPropertyGetter : FSharpFunc<string, FSharpOption<bool>>
        {
            public ObjectSymbolIndexNode node;

            internal BooleanPropertyGetter(ObjectSymbolIndexNode node)
            {
                this.node = node;
            }

            public override FSharpOption<bool> Invoke(string name)
            {
                return PaletteFlags.booleanProperty(node, name);
            }
        }

        /// <summary>
        /// The enum counterpart of BooleanPropertyGetter, forwarding each name to enumProperty for
        /// the captured node.
        /// </summary>
        internal sealed class EnumPropertyGetter : FSharpFunc<string, FSharpOption<string>>
        {
            public ObjectSymbolIndexNode node;

            internal EnumPropertyGetter(ObjectSymbolIndexNode node)
            {
                this.node = node;
            }

            public override FSharpOption<string> Invoke(string name)
            {
                return PaletteFlags.enumProperty(node, name);
            }
        }
    }
}
