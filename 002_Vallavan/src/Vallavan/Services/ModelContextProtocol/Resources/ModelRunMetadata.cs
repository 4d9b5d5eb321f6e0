/*
 * Two immutable five-value records: one for a module dependency that could not be resolved, with
 * the IDs of the modules that use it, and one for a nested project found under a module directory,
 * with two flags and a severity string. Each stores its constructor arguments in internal fields
 * and exposes them through get-only properties whose JSON names and output order are fixed by
 * attributes. Equality and hashing are written field by field so the two agree. Ordering of two
 * non-null values is handed to the comparers in Analysis.SummaryComparers. ToString renders the
 * whole record with FSharp.Core's "%+A" format, and the FSharp.Core interfaces let both records
 * take part in F# structural comparison and equality.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Services.ModelContextProtocol.Resources;

/// <summary>
/// An unresolved module dependency from the workspace.
/// </summary>
[Serializable]
[Description ("A module dependency that could not be resolved in the workspace.")]
[CompilationMapping (SourceConstructFlags.RecordType)]
public sealed class UnresolvedModuleEntry : IEquatable<UnresolvedModuleEntry>, IStructuralEquatable,
    IComparable<UnresolvedModuleEntry>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Backing fields are hidden from the debugger so only the properties show; they are assigned
    /// once in the constructor and never written again in this type.
    /// </summary>
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal string moduleId;
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal string publisherName;
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal string moduleName;
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal string moduleVersion;
    /// <summary>
    /// The list is stored as given, but GetHashCode(IEqualityComparer) and
    /// Equals(UnresolvedModuleEntry, IEqualityComparer) call methods on it directly, so both need a
    /// non-null list.
    /// </summary>
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal FSharpList<string> usedByModuleIds;

    /// <summary>
    /// JsonPropertyOrder 0 to 4 follows the constructor order, so serialized output lists moduleId,
    /// publisher, name, version, usedByModuleIds; the CompilationMapping index gives the same
    /// position to FSharp.Core reflection.
    /// </summary>
    [JsonPropertyOrder (0)]
    [JsonPropertyName ("moduleId")]
    [Description ("Module ID of the unresolved dependency.")]
    [CompilationMapping (SourceConstructFlags.Field, 0)]
    public string Id
    {
        [DebuggerNonUserCode]
        get { return this.moduleId; }
    }

    [JsonPropertyOrder (1)]
    [JsonPropertyName ("publisher")]
    [Description ("Publisher of the unresolved module.")]
    [CompilationMapping (SourceConstructFlags.Field, 1)]
    public string Publisher
    {
        [DebuggerNonUserCode]
        get { return this.publisherName; }
    }

    [JsonPropertyOrder (2)]
    [JsonPropertyName ("name")]
    [Description ("Name of the unresolved module.")]
    [CompilationMapping (SourceConstructFlags.Field, 2)]
    public string Name
    {
        [DebuggerNonUserCode]
        get { return this.moduleName; }
    }

    [JsonPropertyOrder (3)]
    [JsonPropertyName ("version")]
    [Description ("Version of the unresolved module.")]
    [CompilationMapping (SourceConstructFlags.Field, 3)]
    public string Version
    {
        [DebuggerNonUserCode]
        get { return this.moduleVersion; }
    }

    [JsonPropertyOrder (4)]
    [JsonPropertyName ("usedByModuleIds")]
    [Description ("Module IDs that depend on this unresolved module.")]
    [CompilationMapping (SourceConstructFlags.Field, 4)]
    public FSharpList<string> UsedByModuleIds
    {
        [DebuggerNonUserCode]
        get { return this.usedByModuleIds; }
    }

    /// <summary>
    /// DynamicDependency keeps every field and property of this type when the app is trimmed, so
    /// reflection-based serialization and printing still find them.
    /// </summary>
    [DynamicDependency (DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                        typeof (UnresolvedModuleEntry))]
    public UnresolvedModuleEntry (string id,
                                  string publisher,
                                  string name,
                                  string version,
                                  FSharpList<string> usedByModuleIds)
    {
        // Arguments are stored without checks; null strings are accepted and count as 0 when
        // hashing.
        this.moduleId = id;
        this.publisherName = publisher;
        this.moduleName = name;
        this.moduleVersion = version;
        this.usedByModuleIds = usedByModuleIds;
    }

    public override string ToString ()
    {
        // The five-type-argument format is cast to its four-argument base so PrintFormatToString
        // yields a function from the record to a string, which is then invoked on this instance.
        return PrintFormatToString ((PrintfFormat<FSharpFunc<UnresolvedModuleEntry, string>,
                                                  Unit,
                                                  string,
                                                  string>) new PrintfFormat<
            FSharpFunc<UnresolvedModuleEntry, string>,
            Unit,
            string,
            string,
            UnresolvedModuleEntry>("%+A"))
            .Invoke (this);
    }

    /// <summary>
    /// Fixes null ordering: two nulls are equal, null sorts before any entry, and any entry sorts
    /// after null. Only two non-null entries reach CompareUnresolvedModules, whose result is
    /// returned unchanged.
    /// </summary>
    public int CompareTo (UnresolvedModuleEntry obj)
    {
        return this == null
                   ? obj == null
                         ? 0
                         : -1
                   : obj == null
                       ? 1
                       : global::Analysis.SummaryComparers.CompareUnresolvedModules (this, obj, null);
    }

    /// <summary>
    /// The cast throws InvalidCastException when obj is another type; a null obj casts to null and
    /// so compares as 1.
    /// </summary>
    public int CompareTo (object obj) { return this.CompareTo ((UnresolvedModuleEntry) obj); }

    /// <summary>
    /// Same null ordering as the typed CompareTo, but the comparer passed in is forwarded to
    /// CompareUnresolvedModulesWithComparer.
    /// </summary>
    public int CompareTo (object obj, IComparer comp)
    {
        var other = (UnresolvedModuleEntry) obj;
        return this == null
                   ? other == null
                         ? 0
                         : -1
                   : other == null
                       ? 1
                       : global::Analysis.SummaryComparers.CompareUnresolvedModulesWithComparer (comp, this, other, null);
    }

    /// <summary>
    /// Folds the five fields into one int, starting from 0 and going from the last field back to
    /// the first. Each step adds the constant, the field's hash, and the previous hash shifted left
    /// by 6 plus the previous hash shifted right by 2.
    /// </summary>
    public int GetHashCode (IEqualityComparer comp)
    {
        if (this == null)
        {
            return 0;
        }

        int hash = 0;
        // Worked trace: with hash at 0 both shifts give 0, so after this step hash is -1640531527
        // plus the list's hash. The next step mixes that value in through (hash << 6) + (hash >>
        // 2). The list is hashed with the comparer passed in.
        hash = -1640531527 + (this.usedByModuleIds.GetHashCode (comp) + ((hash << 6) + (hash >> 2)));
        // A null string contributes 0. String hashes are randomized per process in .NET, so the
        // result must not be stored or compared across runs.
        hash = -1640531527 + ((this.moduleVersion?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.moduleName?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.publisherName?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.moduleId?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Uses FSharp.Core's generic equality comparer, so this matches the comparer-taking overload
    /// and stays consistent with Equals.
    /// </summary>
    public sealed override int GetHashCode ()
    {
        return this.GetHashCode (LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals (object obj, IEqualityComparer comp)
    {
        // Any object that is not an UnresolvedModuleEntry, including null, gives false before the
        // typed overload runs.
        return obj is UnresolvedModuleEntry other && this.Equals (other, comp);
    }

    public bool Equals (UnresolvedModuleEntry obj, IEqualityComparer comp)
    {
        // The four strings are compared ordinally and case-sensitively with string.Equals, where
        // two nulls count as equal. The list is checked last with the supplied comparer, so a
        // string mismatch short-circuits before the list is walked.
        return this == null
                   ? obj == null
                   : obj != null && string.Equals (this.moduleId, obj.moduleId) && string.Equals (this.publisherName, obj.publisherName)
                     && string.Equals (this.moduleName, obj.moduleName) && string.Equals (this.moduleVersion, obj.moduleVersion)
                     && this.usedByModuleIds.Equals ((object) obj.usedByModuleIds, comp);
    }

    public bool Equals (UnresolvedModuleEntry obj)
    {
        // Same field checks as the comparer overload, except the lists are compared with
        // FSharp.Core's generic equality intrinsic rather than a passed-in comparer.
        return this == null
                   ? obj == null
                   : obj != null && string.Equals (this.moduleId, obj.moduleId) && string.Equals (this.publisherName, obj.publisherName)
                     && string.Equals (this.moduleName, obj.moduleName) && string.Equals (this.moduleVersion, obj.moduleVersion)
                     && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic (this.usedByModuleIds, obj.usedByModuleIds);
    }

    /// <summary>
    /// Object equality goes through the typed Equals, so dictionary and set lookups agree with
    /// GetHashCode().
    /// </summary>
    public sealed override bool Equals (object obj)
    {
        return obj is UnresolvedModuleEntry other && this.Equals (other);
    }
}

/// <summary>
/// A nested project detected inside a module directory.
/// </summary>
[Serializable]
[Description ("A nested project detected inside a module directory.")]
[CompilationMapping (SourceConstructFlags.RecordType)]
public sealed class NestedProjectEntry : IEquatable<NestedProjectEntry>, IStructuralEquatable,
    IComparable<NestedProjectEntry>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Same pattern as the first record: hidden backing fields, set only by the constructor.
    /// </summary>
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal string parentDirectory;
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal string nestedJsonPath;
    /// <summary>
    /// The two flags are plain bools, so they hash as 1 or 0 and need no null handling.
    /// </summary>
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal bool containsAlFiles;
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal bool hasPackageRefs;
    /// <summary>
    /// Stored exactly as given; nothing here limits it to the Hint, Warning or Error values named
    /// in the property description, and equality compares it case-sensitively.
    /// </summary>
    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    internal string advisorySeverity;

    /// <summary>
    /// The JSON names are set explicitly, so they hold regardless of any naming policy configured
    /// on the serializer; the order 0 to 4 matches the constructor order.
    /// </summary>
    [JsonPropertyOrder (0)]
    [JsonPropertyName ("parentModuleDir")]
    [Description ("Parent module directory path.")]
    [CompilationMapping (SourceConstructFlags.Field, 0)]
    public string ParentModuleDir
    {
        [DebuggerNonUserCode]
        get { return this.parentDirectory; }
    }

    [JsonPropertyOrder (1)]
    [JsonPropertyName ("nestedAppJsonPath")]
    [Description ("Path to the nested app.json file.")]
    [CompilationMapping (SourceConstructFlags.Field, 1)]
    public string NestedAppJsonPath
    {
        [DebuggerNonUserCode]
        get { return this.nestedJsonPath; }
    }

    [JsonPropertyOrder (2)]
    [JsonPropertyName ("hasAlFiles")]
    [Description ("Whether the nested project contains .al files.")]
    [CompilationMapping (SourceConstructFlags.Field, 2)]
    public bool HasAlFiles
    {
        [DebuggerNonUserCode]
        get { return this.containsAlFiles; }
    }

    [JsonPropertyOrder (3)]
    [JsonPropertyName ("hasPackageReferences")]
    [Description ("Whether the nested project has package references.")]
    [CompilationMapping (SourceConstructFlags.Field, 3)]
    public bool HasPackageReferences
    {
        [DebuggerNonUserCode]
        get { return this.hasPackageRefs; }
    }

    [JsonPropertyOrder (4)]
    [JsonPropertyName ("severity")]
    [Description ("Severity of the nested project advisory (Hint, Warning, Error).")]
    [CompilationMapping (SourceConstructFlags.Field, 4)]
    public string Severity
    {
        [DebuggerNonUserCode]
        get { return this.advisorySeverity; }
    }

    /// <summary>
    /// Accepts any combination of the two flags and any severity string without validation.
    /// </summary>
    [DynamicDependency (DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                        typeof (NestedProjectEntry))]
    public NestedProjectEntry (string parentModuleDir,
                               string nestedAppJsonPath,
                               bool hasAlFiles,
                               bool hasPackageReferences,
                               string severity)
    {
        this.parentDirectory = parentModuleDir;
        this.nestedJsonPath = nestedAppJsonPath;
        this.containsAlFiles = hasAlFiles;
        this.hasPackageRefs = hasPackageReferences;
        this.advisorySeverity = severity;
    }

    public override string ToString ()
    {
        // Same formatting approach as the first record: the format is cast to its four-argument
        // base and then invoked on this instance.
        return PrintFormatToString ((PrintfFormat<FSharpFunc<NestedProjectEntry, string>,
                                                  Unit,
                                                  string,
                                                  string>) new PrintfFormat<
            FSharpFunc<NestedProjectEntry, string>,
            Unit,
            string,
            string,
            NestedProjectEntry>("%+A"))
            .Invoke (this);
    }

    /// <summary>
    /// Null ordering matches the first record; two non-null entries go to CompareNestedProjects.
    /// </summary>
    public int CompareTo (NestedProjectEntry obj)
    {
        return this == null
                   ? obj == null
                         ? 0
                         : -1
                   : obj == null
                       ? 1
                       : global::Analysis.SummaryComparers.CompareNestedProjects (this, obj, null);
    }

    public int CompareTo (object obj) { return this.CompareTo ((NestedProjectEntry) obj); }

    /// <summary>
    /// The cast throws for another type; a null obj compares as 1. Two non-null entries go to
    /// CompareNestedProjectEntries.
    /// </summary>
    public int CompareTo (object obj, IComparer comp)
    {
        var other = (NestedProjectEntry) obj;
        return this == null
                   ? other == null
                         ? 0
                         : -1
                   : other == null
                       ? 1
                       : global::Analysis.SummaryComparers.CompareNestedProjectEntries (this, other, null);
    }

    /// <summary>
    /// Folds from severity back to the parent directory with the same step as the first record.
    /// Worked trace for all-null strings and false flags: step one gives -1640531527, and each
    /// later step adds the constant to 0 plus that value shifted left by 6 plus that value shifted
    /// right by 2.
    /// </summary>
    public int GetHashCode (IEqualityComparer comp)
    {
        if (this == null)
        {
            return 0;
        }

        int hash = 0;
        hash = -1640531527 + ((this.advisorySeverity?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
        // Because true adds 1 and false adds 0, two entries that differ in only one flag feed
        // different values into the later steps.
        hash = -1640531527 + ((this.hasPackageRefs ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.containsAlFiles ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.nestedJsonPath?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.parentDirectory?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Routes through the comparer overload with FSharp.Core's generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode ()
    {
        return this.GetHashCode (LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals (object obj, IEqualityComparer comp)
    {
        // A null or non-matching obj gives false.
        return obj is NestedProjectEntry other && this.Equals (other, comp);
    }

    public bool Equals (NestedProjectEntry obj, IEqualityComparer comp)
    {
        // comp is not used here: no field is a collection, so the checks are the same as the
        // parameterless Equals, with ordinal strings (null equals null) and direct bool
        // comparison.
        return this == null
                   ? obj == null
                   : obj != null && string.Equals (this.parentDirectory, obj.parentDirectory) && string.Equals (this.nestedJsonPath, obj.nestedJsonPath)
                     && this.containsAlFiles == obj.containsAlFiles && this.hasPackageRefs == obj.hasPackageRefs
                     && string.Equals (this.advisorySeverity, obj.advisorySeverity);
    }

    public bool Equals (NestedProjectEntry obj)
    {
        return this == null
                   ? obj == null
                   : obj != null && string.Equals (this.parentDirectory, obj.parentDirectory) && string.Equals (this.nestedJsonPath, obj.nestedJsonPath)
                     && this.containsAlFiles == obj.containsAlFiles && this.hasPackageRefs == obj.hasPackageRefs
                     && string.Equals (this.advisorySeverity, obj.advisorySeverity);
    }

    /// <summary>
    /// Object equality goes through the typed Equals, so it stays consistent with GetHashCode().
    /// </summary>
    public sealed override bool Equals (object obj)
    {
        return obj is NestedProjectEntry other && this.Equals (other);
    }
}
