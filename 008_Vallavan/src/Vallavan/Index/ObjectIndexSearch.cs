/*
 * Describes one search query as a closed set of cases, each with an integer tag from 0 to 19 in
 * the order of the factories below. The data-less cases are single shared instances, tested
 * through their Is properties: NoSearch, PageCaptionSearch, LegacyPageActionSearch and
 * RequestPageSearch. Every other case is a sealed subclass built by a New factory that keeps its
 * argument in an internal read-only field. Code in this assembly reads a query by Tag or subclass
 * type and then that field; outside callers can only build queries.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index;

/// <summary>
/// What to look for among the declarations of an object (see ObjectSymbolIndexNode.Search): a member
/// by kind and name (a field also by number, a key by its fields, a procedure by name and overload
/// index), the request page, or any externally reachable member by name.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ObjectIndexSearch
{
    /// <summary>
    /// Internal, so every case comes from these factories or shared instances, and its tag never
    /// changes.
    /// </summary>
    internal ObjectIndexSearch(int tag) { Tag = tag; }

    public int Tag { get; }

    /// <summary>
    /// Initialized once, so every read returns the same instance; only data-less cases get an Is
    /// property, while data cases are told apart by Tag or type.
    /// </summary>
    public static ObjectIndexSearch NoSearch { get; } = new _NoSearch();
    public bool IsNoSearch => Tag == 0;
    /// <summary>
    /// The optional number is FSharpOption, whose None is null at run time, so readers must check
    /// it before use.
    /// </summary>
    public static ObjectIndexSearch NewProcedureSearch(string item1, FSharpOption<int> item2) => new ProcedureSearch(item1, item2);
    public static ObjectIndexSearch NewVariableSearch(string item) => new VariableSearch(item);
    public static ObjectIndexSearch NewTriggerSearch(string item) => new TriggerSearch(item);
    public static ObjectIndexSearch NewFieldSearch(string item) => new FieldSearch(item);
    /// <summary>
    /// The only case keyed by a number rather than a name.
    /// </summary>
    public static ObjectIndexSearch NewFieldNumberSearch(int item) => new FieldNumberSearch(item);
    /// <summary>
    /// The identifier list is stored as given, in the same order.
    /// </summary>
    public static ObjectIndexSearch NewKeySearch(FSharpList<Identifier> item) => new KeySearch(item);
    public static ObjectIndexSearch NewPropertySearch(string item) => new PropertySearch(item);
    public static ObjectIndexSearch NewPageControlSearch(string item) => new PageControlSearch(item);
    public static ObjectIndexSearch NewPageControlChangeSearch(string item) => new PageControlChangeSearch(item);
    /// <summary>
    /// Its class is internal, so callers outside the assembly recognize this case through
    /// IsPageCaptionSearch rather than by type.
    /// </summary>
    public static ObjectIndexSearch PageCaptionSearch { get; } = new _PageCaptionSearch();
    public bool IsPageCaptionSearch => Tag == 10;
    public static ObjectIndexSearch NewPageActionSearch(string item) => new PageActionSearch(item);
    public static ObjectIndexSearch NewPageActionChangeSearch(string item) => new PageActionChangeSearch(item);
    /// <summary>
    /// Shared instances with tags 13 and 14.
    /// </summary>
    public static ObjectIndexSearch LegacyPageActionSearch { get; } = new _LegacyPageActionSearch();
    public bool IsLegacyPageActionSearch => Tag == 13;
    public static ObjectIndexSearch RequestPageSearch { get; } = new _RequestPageSearch();
    public bool IsRequestPageSearch => Tag == 14;
    public static ObjectIndexSearch NewReportDataItemSearch(string item) => new ReportDataItemSearch(item);
    public static ObjectIndexSearch NewQueryColumnSearch(string item) => new QueryColumnSearch(item);
    public static ObjectIndexSearch NewQueryFilterSearch(string item) => new QueryFilterSearch(item);
    public static ObjectIndexSearch NewEnumValueSearch(string item) => new EnumValueSearch(item);
    /// <summary>
    /// Holds the highest tag; a new case needs an unused tag, since readers tell cases apart by it.
    /// </summary>
    public static ObjectIndexSearch NewExternallyReachableSearch(string item) => new ExternallyReachableSearch(item);

    [Serializable]
    internal sealed class _NoSearch : ObjectIndexSearch { internal _NoSearch() : base(0) { } }

    /// <summary>
    /// Tag 1; both parts are read-only after construction.
    /// </summary>
    [Serializable]
    public sealed class ProcedureSearch : ObjectIndexSearch
    {
        internal readonly string item1;
        internal readonly FSharpOption<int> item2;
        internal ProcedureSearch(string item1, FSharpOption<int> item2) : base(1) { this.item1 = item1; this.item2 = item2; }
    }

    [Serializable]
    public sealed class VariableSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal VariableSearch(string item) : base(2) { this.item = item; }
    }

    [Serializable]
    public sealed class TriggerSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal TriggerSearch(string item) : base(3) { this.item = item; }
    }

    [Serializable]
    public sealed class FieldSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal FieldSearch(string item) : base(4) { this.item = item; }
    }

    [Serializable]
    public sealed class FieldNumberSearch : ObjectIndexSearch
    {
        internal readonly int item;
        internal FieldNumberSearch(int item) : base(5) { this.item = item; }
    }

    /// <summary>
    /// F# lists are immutable, so the stored key cannot change after construction.
    /// </summary>
    [Serializable]
    public sealed class KeySearch : ObjectIndexSearch
    {
        internal readonly FSharpList<Identifier> item;
        internal KeySearch(FSharpList<Identifier> item) : base(6) { this.item = item; }
    }

    [Serializable]
    public sealed class PropertySearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal PropertySearch(string item) : base(7) { this.item = item; }
    }

    [Serializable]
    public sealed class PageControlSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal PageControlSearch(string item) : base(8) { this.item = item; }
    }

    [Serializable]
    public sealed class PageControlChangeSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal PageControlChangeSearch(string item) : base(9) { this.item = item; }
    }

    [Serializable]
    internal sealed class _PageCaptionSearch : ObjectIndexSearch { internal _PageCaptionSearch() : base(10) { } }

    [Serializable]
    public sealed class PageActionSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal PageActionSearch(string item) : base(11) { this.item = item; }
    }

    [Serializable]
    public sealed class PageActionChangeSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal PageActionChangeSearch(string item) : base(12) { this.item = item; }
    }

    [Serializable]
    internal sealed class _LegacyPageActionSearch : ObjectIndexSearch { internal _LegacyPageActionSearch() : base(13) { } }

    [Serializable]
    internal sealed class _RequestPageSearch : ObjectIndexSearch { internal _RequestPageSearch() : base(14) { } }

    [Serializable]
    public sealed class ReportDataItemSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal ReportDataItemSearch(string item) : base(15) { this.item = item; }
    }

    [Serializable]
    public sealed class QueryColumnSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal QueryColumnSearch(string item) : base(16) { this.item = item; }
    }

    [Serializable]
    public sealed class QueryFilterSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal QueryFilterSearch(string item) : base(17) { this.item = item; }
    }

    [Serializable]
    public sealed class EnumValueSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal EnumValueSearch(string item) : base(18) { this.item = item; }
    }

    [Serializable]
    public sealed class ExternallyReachableSearch : ObjectIndexSearch
    {
        internal readonly string item;
        internal ExternallyReachableSearch(string item) : base(19) { this.item = item; }
    }
}
