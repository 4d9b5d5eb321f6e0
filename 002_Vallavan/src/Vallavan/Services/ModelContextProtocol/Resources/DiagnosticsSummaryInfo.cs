/*
 * Carries the workspace diagnostics summary: counts, flags and the names of the detail sections
 * that can be fetched separately, serialized in the fixed order that JsonPropertyOrder sets. The
 * constructor copies each argument as given, and nothing here derives a flag from the counts, so
 * the caller must keep them consistent. Ordering, equality and hashing are handed to
 * Comparers.SummaryComparers. Only CompareTo(DiagnosticsSummaryInfo) first compares errorCount
 * locally.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Comparers = Analysis;

namespace Vallavan.Services.ModelContextProtocol.Resources;

[Serializable]
[Description("Workspace diagnostics summary. Counts and flags only — read mcp://workspace/diagnostics/detail/{section} for details.")]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DiagnosticsSummaryInfo : IEquatable<DiagnosticsSummaryInfo>, IComparable<DiagnosticsSummaryInfo>, IComparable, IStructuralEquatable, IStructuralComparable
{
    /// <summary>
    /// Together with fileCount, this gives the share of failing files, for example 3 of 120.
    /// Nothing checks that errorCount stays at or below fileCount.
    /// </summary>
    internal int errorCount;

    internal int fileCount;

    internal int unresolvedModuleCount;

    internal int runtimePackageDiscoveryCount;

    /// <summary>
    /// Each flag is stored as passed, not computed, so hasDiagnosticIssues can disagree with
    /// non-zero counts if the caller builds it wrongly.
    /// </summary>
    internal bool hasCodeGraphTranslationIssues;

    internal bool hasDiagnosticIssues;

    internal int nestedProjectCount;

    internal bool hasNestedProjectIssues;

    /// <summary>
    /// An immutable list of section names written out under "sections". Whether it may be empty or
    /// null is up to the caller, because the constructor stores it as given.
    /// </summary>
    internal FSharpList<string> sections;

    [Description("Number of compilation unit files with an error: a parse failure, or an object the index left out.")]
    [JsonPropertyName("errorCount")]
    [JsonPropertyOrder(0)]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int ErrorCount
    {
        [DebuggerNonUserCode]
        get
        {
            return errorCount;
        }
    }

    [Description("Total number of compilation unit files in the workspace.")]
    [JsonPropertyName("fileCount")]
    [JsonPropertyOrder(1)]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int FileCount
    {
        [DebuggerNonUserCode]
        get
        {
            return fileCount;
        }
    }

    [Description("Number of unresolved module dependencies.")]
    [JsonPropertyName("unresolvedModuleCount")]
    [JsonPropertyOrder(2)]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int UnresolvedModuleCount
    {
        [DebuggerNonUserCode]
        get
        {
            return unresolvedModuleCount;
        }
    }

    [Description("Number of runtime package discoveries that failed. Non-zero together with unresolved modules may indicate runtime package format issues.")]
    [JsonPropertyName("runtimePackageDiscoveryCount")]
    [JsonPropertyOrder(3)]
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int RuntimePackageDiscoveryCount
    {
        [DebuggerNonUserCode]
        get
        {
            return runtimePackageDiscoveryCount;
        }
    }

    [Description("Whether the CodeGraph has syntax or name-resolution translation errors.")]
    [JsonPropertyName("hasCodeGraphTranslationIssues")]
    [JsonPropertyOrder(4)]
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public bool HasCodeGraphTranslationIssues
    {
        [DebuggerNonUserCode]
        get
        {
            return hasCodeGraphTranslationIssues;
        }
    }

    [Description("Whether any diagnostic issues were detected (compilation unit errors, unresolved modules, runtime package issues, or CodeGraph translation issues).")]
    [JsonPropertyName("hasDiagnosticIssues")]
    [JsonPropertyOrder(5)]
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool HasDiagnosticIssues
    {
        [DebuggerNonUserCode]
        get
        {
            return hasDiagnosticIssues;
        }
    }

    [Description("Number of nested project detections (warning or error).")]
    [JsonPropertyName("nestedProjectCount")]
    [JsonPropertyOrder(6)]
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public int NestedProjectCount
    {
        [DebuggerNonUserCode]
        get
        {
            return nestedProjectCount;
        }
    }

    [Description("Whether nested project issues (warning/error) were detected.")]
    [JsonPropertyName("hasNestedProjectIssues")]
    [JsonPropertyOrder(7)]
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public bool HasNestedProjectIssues
    {
        [DebuggerNonUserCode]
        get
        {
            return hasNestedProjectIssues;
        }
    }

    [Description("Available detail sections that can be fetched via mcp://workspace/diagnostics/detail/{section}.")]
    [JsonPropertyName("sections")]
    [JsonPropertyOrder(8)]
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FSharpList<string> Sections
    {
        [DebuggerNonUserCode]
        get
        {
            return sections;
        }
    }

    /// <summary>
    /// Keeps the fields and properties of this type from being trimmed, so reflection-based JSON
    /// serialization still finds every getter.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiagnosticsSummaryInfo))]
    public DiagnosticsSummaryInfo(int errorCount, int fileCount, int unresolvedModuleCount, int runtimePackageDiscoveryCount, bool hasCodeGraphTranslationIssues, bool hasDiagnosticIssues, int nestedProjectCount, bool hasNestedProjectIssues, FSharpList<string> sections)
    {
        this.errorCount = errorCount;
        this.fileCount = fileCount;
        this.unresolvedModuleCount = unresolvedModuleCount;
        this.runtimePackageDiscoveryCount = runtimePackageDiscoveryCount;
        this.hasCodeGraphTranslationIssues = hasCodeGraphTranslationIssues;
        this.hasDiagnosticIssues = hasDiagnosticIssues;
        this.nestedProjectCount = nestedProjectCount;
        this.hasNestedProjectIssues = hasNestedProjectIssues;
        this.sections = sections;
    }

    public override string ToString()
    {
        // Structured "%+A" output lists all nine fields by name, including the section list.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DiagnosticsSummaryInfo, string>, Unit, string, string, DiagnosticsSummaryInfo>("%+A")).Invoke(this);
    }

    /// <summary>
    /// errorCount is the primary sort key. Only when two summaries tie on it does
    /// SummaryComparers.CompareDiagnostics decide the order.
    /// </summary>
    public int CompareTo(DiagnosticsSummaryInfo obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                var num2 = errorCount;
                var num3 = obj.errorCount;
                // This computes the sign without subtracting, so extreme counts cannot overflow.
                // Example: 3 against 5 gives 0 - 1 = -1, and 5 against 3 gives 1 - 0 = 1.
                var num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                // Reached only when the error counts are equal.
                return Comparers.SummaryComparers.CompareDiagnostics(this, obj, null);
            }
            // A non-null summary sorts after null, and two nulls compare as 0.
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj)
    {
        // Throws InvalidCastException for a value of another type; a null value takes the null
        // branch.
        return CompareTo((DiagnosticsSummaryInfo)obj);
    }

    /// <summary>
    /// This path skips the local errorCount check. It passes the caller's comparer and both
    /// summaries straight to CompareDiagnosticsWithComparer, so the ordering it gives comes from
    /// SummaryComparers alone.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var diagnosticsSummaryInfo = (DiagnosticsSummaryInfo)obj;
        if (this != null)
        {
            if ((DiagnosticsSummaryInfo)obj != null)
            {
                return Comparers.SummaryComparers.CompareDiagnosticsWithComparer(comp, this, diagnosticsSummaryInfo, null);
            }
            return 1;
        }
        if ((DiagnosticsSummaryInfo)obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Handing the comparer to SummaryComparers.DiagnosticsHashCode keeps hashing tied to the
    /// equality used by the comparer-based Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            return Comparers.SummaryComparers.DiagnosticsHashCode(comp, this, null);
        }
        return 0;
    }

    /// <summary>
    /// Uses the generic equality comparer so the parameterless hash matches the structural
    /// overload.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Does the null checks here and leaves the field-by-field test to
    /// DiagnosticsEqualsWithComparer with the caller's comparer.
    /// </summary>
    public bool Equals(DiagnosticsSummaryInfo obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                return Comparers.SummaryComparers.DiagnosticsEqualsWithComparer(this, obj, comp, null);
            }
            return false;
        }
        return obj == null;
    }

    /// <summary>
    /// "as" turns null and any other type into null, so both return false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        var diagnosticsSummaryInfo = this;
        var diagnosticsSummaryInfo2 = obj as DiagnosticsSummaryInfo;
        if (diagnosticsSummaryInfo2 != null)
        {
            return diagnosticsSummaryInfo.Equals(diagnosticsSummaryInfo2, comp);
        }
        return false;
    }

    /// <summary>
    /// Passes obj to SummaryComparers.DiagnosticsEquals without checking it for null here.
    /// </summary>
    public bool Equals(DiagnosticsSummaryInfo obj)
    {
        if (this != null)
        {
            return Comparers.SummaryComparers.DiagnosticsEquals(this, obj, null);
        }
        return obj == null;
    }

    /// <summary>
    /// Returns false for null or a non-DiagnosticsSummaryInfo; otherwise uses the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        var diagnosticsSummaryInfo = obj as DiagnosticsSummaryInfo;
        if (diagnosticsSummaryInfo != null)
        {
            return Equals(diagnosticsSummaryInfo);
        }
        return false;
    }
}
