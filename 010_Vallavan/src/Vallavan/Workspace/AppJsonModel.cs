/*
 * Defines the immutable value records that a parsed module holds for the nested parts of app.json:
 * an object id range, a module allowed to see internals, the resource exposure policy, build
 * details and source location. Each type takes all its values in its constructor and never changes
 * them afterwards, so instances can be shared and used as keys. Equality compares every field.
 * IdRange and ModuleVisibility also define an order, which lets the parser gather them into sorted
 * sets where equal entries collapse into one. Optional values are F# options, and null stands for
 * an absent value.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>An object id range of app.json ("from" to "to", inclusive).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class IdRange : IEquatable<IdRange>, IComparable<IdRange>, IComparable
{
    internal readonly int from;
    internal readonly int to;

    /// <summary>
    /// Both bounds are stored exactly as the constructor receives them.
    /// </summary>
    public IdRange(int from, int to)
    {
        this.from = from;
        this.to = to;
    }

    public int From => from;
    public int To => to;

    public bool Equals(IdRange other) => other is not null && from == other.from && to == other.to;
    public override bool Equals(object obj) => obj is IdRange other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(from, to);
    /// <summary>
    /// Orders by the lower bound, then by the upper bound: 50000..50100 sorts before 50000..50200,
    /// which sorts before 50001..50010. Any range sorts after null.
    /// </summary>
    public int CompareTo(IdRange other) => other is null ? 1 : from != other.from ? from.CompareTo(other.from) : to.CompareTo(other.to);
    /// <summary>
    /// The cast throws InvalidCastException for an object that is not an IdRange, while null
    /// reaches the typed overload and returns 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((IdRange)obj);
    /// <summary>
    /// Joins the bounds with two dots, so IdRange(50000, 50100) prints as 50000..50100.
    /// </summary>
    public override string ToString() => from + ".." + to;
}

/// <summary>A module that may see this module's internals (app.json internalsVisibleTo).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ModuleVisibility : IEquatable<ModuleVisibility>, IComparable<ModuleVisibility>, IComparable
{
    /// <summary>
    /// No value is checked here, so a null name or publisher is kept as it is.
    /// </summary>
    public ModuleVisibility(Guid id, string name, string publisher)
    {
        Id = id;
        Name = name;
        Publisher = publisher;
    }

    public Guid Id { get; }
    public string Name { get; }
    public string Publisher { get; }

    /// <summary>
    /// Names and publishers compare with ==, so case matters: "Base" and "base" make two different
    /// entries.
    /// </summary>
    public bool Equals(ModuleVisibility other) => other is not null && Id == other.Id && Name == other.Name && Publisher == other.Publisher;
    public override bool Equals(object obj) => obj is ModuleVisibility other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(Id, Name, Publisher);
    /// <summary>
    /// Orders by id first, so name and publisher only decide between entries with the same GUID.
    /// string.CompareOrdinal sorts by character code, putting upper case before lower case and null
    /// before any string.
    /// </summary>
    public int CompareTo(ModuleVisibility other)
    {
        if (other is null) return 1;
        int c = Id.CompareTo(other.Id);
        if (c != 0) return c;
        c = string.CompareOrdinal(Name, other.Name);
        return c != 0 ? c : string.CompareOrdinal(Publisher, other.Publisher);
    }
    public int CompareTo(object obj) => CompareTo((ModuleVisibility)obj);
}

/// <summary>What a module lets others do with its code (app.json resourceExposurePolicy).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ResourceExposurePolicy : IEquatable<ResourceExposurePolicy>, IStructuralEquatable
{
    /// <summary>
    /// Each flag is an F# option: null means the flag was left unset, which is kept apart from an
    /// explicit false.
    /// </summary>
    internal readonly FSharpOption<bool> allowDebugging;
    internal readonly FSharpOption<bool> allowDownloadingSource;
    internal readonly FSharpOption<bool> includeSourceInSymbolFile;

    public ResourceExposurePolicy(FSharpOption<bool> allowDebugging, FSharpOption<bool> allowDownloadingSource, FSharpOption<bool> includeSourceInSymbolFile)
    {
        this.allowDebugging = allowDebugging;
        this.allowDownloadingSource = allowDownloadingSource;
        this.includeSourceInSymbolFile = includeSourceInSymbolFile;
    }

    public FSharpOption<bool> AllowDebugging => allowDebugging;
    public FSharpOption<bool> AllowDownloadingSource => allowDownloadingSource;
    public FSharpOption<bool> IncludeSourceInSymbolFile => includeSourceInSymbolFile;

    /// <summary>
    /// object.Equals on each pair treats two unset (null) flags as equal and an unset flag as
    /// unequal to a set one; set flags compare by value.
    /// </summary>
    public bool Equals(ResourceExposurePolicy other) =>
        other is not null && Equals(allowDebugging, other.allowDebugging) && Equals(allowDownloadingSource, other.allowDownloadingSource) && Equals(includeSourceInSymbolFile, other.includeSourceInSymbolFile);
    public override bool Equals(object obj) => obj is ResourceExposurePolicy other && Equals(other);
    /// <summary>
    /// The structural overloads ignore the comparer and fall back to ordinary equality and hashing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => HashCode.Combine(allowDebugging, allowDownloadingSource, includeSourceInSymbolFile);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}

/// <summary>Who built a module and where (app.json build).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ModuleBuild : IEquatable<ModuleBuild>, IStructuralEquatable
{
    /// <summary>
    /// All four parts are optional, so a build section may give any subset of them.
    /// </summary>
    public ModuleBuild(FSharpOption<string> by, FSharpOption<Uri> url, FSharpOption<DateTimeOffset> timestamp, FSharpOption<string> compilerVersion)
    {
        By = by;
        Url = url;
        Timestamp = timestamp;
        CompilerVersion = compilerVersion;
    }

    public FSharpOption<string> By { get; }
    public FSharpOption<Uri> Url { get; }
    public FSharpOption<DateTimeOffset> Timestamp { get; }
    public FSharpOption<string> CompilerVersion { get; }

    /// <summary>
    /// Two builds are equal only when all four options match, including which of them are unset.
    /// </summary>
    public bool Equals(ModuleBuild other) =>
        other is not null && Equals(By, other.By) && Equals(Url, other.Url) && Equals(Timestamp, other.Timestamp) && Equals(CompilerVersion, other.CompilerVersion);
    public override bool Equals(object obj) => obj is ModuleBuild other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => HashCode.Combine(By, Url, Timestamp, CompilerVersion);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}

/// <summary>Where a module's source is kept (app.json source: repository and commit).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ModuleCommit : IEquatable<ModuleCommit>, IStructuralEquatable
{
    /// <summary>
    /// Repository URL and commit are independent options; either may be set without the other.
    /// </summary>
    public ModuleCommit(FSharpOption<Uri> repositoryUrl, FSharpOption<string> commit)
    {
        RepositoryUrl = repositoryUrl;
        Commit = commit;
    }

    public FSharpOption<Uri> RepositoryUrl { get; }
    public FSharpOption<string> Commit { get; }

    public bool Equals(ModuleCommit other) => other is not null && Equals(RepositoryUrl, other.RepositoryUrl) && Equals(Commit, other.Commit);
    public override bool Equals(object obj) => obj is ModuleCommit other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => HashCode.Combine(RepositoryUrl, Commit);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}
