/*
 * Holds one module's dependency on another as an immutable record; BasicModuleData pairs a
 * well-known module's identity with the dependency other modules would have on it.
 * ModuleDependency compares, tests equality and hashes field by field through the Fields array, in
 * the order id, name, publisher, version, min version, details, magic. The first field that
 * differs therefore decides the order. ToString shows the publisher, the name and the version,
 * using the minimum version when there is no version.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A module's dependency on another module: its id, name and publisher, the version it was built
/// against, the minimum version it needs, further details (the compatibility id) and, for added
/// dependencies, why it was added. Ordered by id, then by the other fields.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ModuleDependency : IEquatable<ModuleDependency>, IStructuralEquatable, IComparable<ModuleDependency>, IComparable, IStructuralComparable
{
    internal readonly Guid dependencyId;
    internal readonly string dependencyName;
    internal readonly string dependencyPublisher;
    internal readonly string dependencyVersion;
    internal readonly string dependencyMinVersion;
    internal readonly string dependencyDetails;
    /// <summary>
    /// NavxManifestXmlParser sets this to None (null) for dependencies it reads from a manifest;
    /// Some carries the reason when a dependency was added.
    /// </summary>
    internal readonly FSharpOption<DependencyMagic> dependencyMagic;

    public ModuleDependency(Guid id, string name, string publisher, string version, string minVersion, string details, FSharpOption<DependencyMagic> magic)
    {
        dependencyId = id;
        dependencyName = name;
        dependencyPublisher = publisher;
        dependencyVersion = version;
        dependencyMinVersion = minVersion;
        dependencyDetails = details;
        dependencyMagic = magic;
    }

    public Guid Id => dependencyId;
    public string Name => dependencyName;
    public string Publisher => dependencyPublisher;
    public string Version => dependencyVersion;
    public string MinVersion => dependencyMinVersion;
    public string Details => dependencyDetails;
    public FSharpOption<DependencyMagic> Magic => dependencyMagic;

    /// <summary>
    /// A new array is built on every call. Its element order is the order that comparison, equality
    /// and hashing use, so reordering it changes how dependencies sort and hash.
    /// </summary>
    private object[] Fields => new object[] { dependencyId, dependencyName, dependencyPublisher, dependencyVersion, dependencyMinVersion, dependencyDetails, dependencyMagic };

    /// <summary>
    /// Compares the fields pairwise through the given comparer and returns the first non-zero
    /// result, so two dependencies with the same id but different names sort by name. A null
    /// argument counts as smaller, giving 1.
    /// </summary>
    public int CompareTo(ModuleDependency other, IComparer comp)
    {
        if (other is null) return 1;
        object[] a = Fields, b = other.Fields;
        for (int i = 0; i < a.Length; i++)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }
    public int CompareTo(ModuleDependency other) => CompareTo(other, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((ModuleDependency)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ModuleDependency)obj, comp);

    public bool Equals(ModuleDependency other, IEqualityComparer comp)
    {
        if (other is null) return false;
        object[] a = Fields, b = other.Fields;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(ModuleDependency other) => Equals(other, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is ModuleDependency other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is ModuleDependency other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Folds each field's hash into the running value. Starting from 0, the id step gives
        // -1640531527 plus the id's hash; each later step also adds the running hash shifted left
        // by 6 and right by 2, so field order affects the result.
        foreach (object f in Fields) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, f) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public override string ToString() => dependencyPublisher + " › " + dependencyName + " › " + (dependencyVersion ?? dependencyMinVersion);
}

/// <summary>
/// A well-known module: its id, name and publisher, and the dependency that other modules have on
/// it (when it is one that is added to modules).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class BasicModuleData
{
    internal readonly Guid moduleId;
    internal readonly string moduleName;
    internal readonly string modulePublisher;
    /// <summary>
    /// None when the module is not one that gets added as a dependency; the property asDependency
    /// exposes this field.
    /// </summary>
    internal readonly FSharpOption<ModuleDependency> dependencyOnModule;

    public BasicModuleData(Guid id, string name, string publisher, FSharpOption<ModuleDependency> asDependency)
    {
        moduleId = id;
        moduleName = name;
        modulePublisher = publisher;
        dependencyOnModule = asDependency;
    }

    public Guid Id => moduleId;
    public string Name => moduleName;
    public string Publisher => modulePublisher;
    public FSharpOption<ModuleDependency> asDependency => dependencyOnModule;
}
