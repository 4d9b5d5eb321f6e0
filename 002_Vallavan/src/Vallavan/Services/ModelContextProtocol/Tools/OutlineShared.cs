/*
 * Holds one compiled filter clause as two records that are built once through their constructors
 * and then read through getter-only properties. CompiledClause pairs a Regex with optional kind,
 * body, detail-group and expand settings, and it points to a PropFilter that carries the
 * property-level conditions. Both types print themselves through the F# %+A formatter, which reads
 * their fields by reflection.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// The NoEquality and NoComparison attributes stop F# code from using = or compare on this record;
/// its HashSet fields have no structural equality.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.NoEqualityAttribute]
[global::Microsoft.FSharp.Core.NoComparisonAttribute]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(
    global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType
        | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation
)]
internal sealed class PropFilter
{
    /// <summary>
    /// Fields are hidden from the debugger so that only the matching properties below appear in
    /// watch windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool excludeObsolete;

    /// <summary>
    /// The ValueNone case is kept apart from a set that is present, so an absent set and an empty
    /// set are different values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<HashSet<McpProcedureAccess>> accessSet;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<HashSet<McpFieldClass>> fieldClassSet;

    /// <summary>
    /// A value option of one role, so at most one event role can be held, unlike the set-valued
    /// fields above.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<McpEventRole> eventRole;

    /// <summary>
    /// A plain flag like excludeObsolete, so false and "not given" cannot be told apart.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool extDeltaOnly;

    /// <summary>
    /// The Field index gives each property's position in the record, 0 through 4. F# reflection and
    /// the %A printer use these indexes to order the fields.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        0
    )]
    internal bool ExcludeObsolete
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.excludeObsolete;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        1
    )]
    internal FSharpValueOption<HashSet<McpProcedureAccess>> AccessSet
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.accessSet;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        2
    )]
    internal FSharpValueOption<HashSet<McpFieldClass>> FieldClassSet
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.fieldClassSet;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        3
    )]
    internal FSharpValueOption<McpEventRole> EventRole
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.eventRole;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        4
    )]
    internal bool ExtDeltaOnly
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.extDeltaOnly;
    }

    /// <summary>
    /// Keeps every field and property from being trimmed away, because the %+A printer in ToString
    /// finds them by reflection.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(PropFilter)
    )]
    internal PropFilter(
        bool excludeObsolete,
        FSharpValueOption<HashSet<McpProcedureAccess>> accessSet,
        FSharpValueOption<HashSet<McpFieldClass>> fieldClassSet,
        FSharpValueOption<McpEventRole> eventRole,
        bool extDeltaOnly
    )
    {
        this.excludeObsolete = excludeObsolete;
        // The set is stored by reference, not copied, so later changes the caller makes to that
        // HashSet show through this filter.
        this.accessSet = accessSet;
        this.fieldClassSet = fieldClassSet;
        this.eventRole = eventRole;
        this.extDeltaOnly = extDeltaOnly;
    }

    /// <summary>
    /// %+A prints the record in F# structured form with its field names, for logging and debugging.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.PropFilter, string>>(
            new PrintfFormat<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.PropFilter, string>, Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Tools.PropFilter>(
                "%+A"
            )
        ).Invoke(this);
}

/// <summary>
/// Same record shape as PropFilter: no F# equality or comparison, fields set only by the
/// constructor.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.NoEqualityAttribute]
[global::Microsoft.FSharp.Core.NoComparisonAttribute]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(
    global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType
        | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation
)]
internal sealed class CompiledClause
{
    /// <summary>
    /// Unlike the optional members, the Regex is required; nothing here checks it for null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Regex pattern;

    /// <summary>
    /// Uses a reference option, FSharpOption, where PropFilter uses the struct ValueOption, so None
    /// here is represented as null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PropFilter propFilter;

    /// <summary>
    /// The detailGroups field below is a list, so it keeps the order its groups were given in.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<OutlineMcpData.BodyFilter> bodyFilter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<FSharpList<McpDetailGroup>> detailGroups;

    /// <summary>
    /// Expand is a plain list rather than an option, so "none requested" is shown by an empty list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<McpExpand> expand;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        0
    )]
    internal Regex Pattern
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.pattern;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        1
    )]
    internal FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> KindsFilter
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.kindsFilter;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        2
    )]
    internal PropFilter PropFilter
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.propFilter;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        3
    )]
    internal FSharpOption<OutlineMcpData.BodyFilter> BodyFilter
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.bodyFilter;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        4
    )]
    internal FSharpOption<FSharpList<McpDetailGroup>> DetailGroups
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.detailGroups;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
        global::Microsoft.FSharp.Core.SourceConstructFlags.Field,
        5
    )]
    internal FSharpList<McpExpand> Expand
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get => this.expand;
    }

    /// <summary>
    /// Mirrors PropFilter's constructor: it keeps members for reflection and stores each argument
    /// as given, in field order 0 through 5.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(CompiledClause)
    )]
    internal CompiledClause(
        Regex pattern,
        FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter,
        PropFilter propFilter,
        FSharpOption<OutlineMcpData.BodyFilter> bodyFilter,
        FSharpOption<FSharpList<McpDetailGroup>> detailGroups,
        FSharpList<McpExpand> expand
    )
    {
        this.pattern = pattern;
        this.kindsFilter = kindsFilter;
        // The PropFilter is shared by reference with the caller, not copied.
        this.propFilter = propFilter;
        this.bodyFilter = bodyFilter;
        this.detailGroups = detailGroups;
        this.expand = expand;
    }

    /// <summary>
    /// Printing descends into the nested PropFilter record and prints its fields as well.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.CompiledClause, string>>(
            new PrintfFormat<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.CompiledClause, string>, Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>(
                "%+A"
            )
        ).Invoke(this);
}
