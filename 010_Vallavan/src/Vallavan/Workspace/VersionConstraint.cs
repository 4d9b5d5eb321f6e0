/*
 * Models version requirements, exact or minimum, and traces each one back to the module and path
 * that state it: a module's own version, its requirement on the application, or its requirement on
 * a dependency. Traceable constraints are built with FromIntrinsic, FromApplication or
 * FromDependency and gathered into a ResolvableVersionConstraints set. Resolve reduces that set to
 * one constraint or a VersionConstraintsConflict. The set hashes and compares its elements with
 * the shared Strict comparer. That comparer's static instances are filled in by
 * VersionConstraintLog's type initializer, which EnsureInit forces to run before first use. The
 * exceptions carry a failing constraint and its target status out of resolution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>A version requirement: exactly one version, or at least a minimum version.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class VersionConstraint : IEquatable<VersionConstraint>, IStructuralEquatable, IComparable<VersionConstraint>, IComparable
{
    /// <summary>
    /// Tag 0 is Exact and 1 is AtLeast. CompareTo orders by this tag first, so every exact
    /// constraint sorts before every minimum.
    /// </summary>
    internal readonly int _tag;

    internal VersionConstraint(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static VersionConstraint NewExact(Version specificVersion) => new Exact(specificVersion);

    public static VersionConstraint NewAtLeast(Version minimumVersion) => new AtLeast(minimumVersion);

    /// <summary>
    /// Same test as IsExactConstraint below; both read the tag.
    /// </summary>
    public bool IsExact => _tag == 0;

    public bool IsAtLeast => _tag == 1;

    [Serializable]
    public sealed class Exact : VersionConstraint
    {
        internal readonly Version _specificVersion;
        internal Exact(Version specificVersion) : base(0) { _specificVersion = specificVersion; }
        public Version specificVersion => _specificVersion;
    }

    [Serializable]
    public sealed class AtLeast : VersionConstraint
    {
        internal readonly Version _minimumVersion;
        internal AtLeast(Version minimumVersion) : base(1) { _minimumVersion = minimumVersion; }
        public Version minimumVersion => _minimumVersion;
    }

    /// <summary>The version named: the exact version or the minimum.</summary>
    public Version Version => this is Exact e ? e._specificVersion : ((AtLeast)this)._minimumVersion;

    public bool IsExactConstraint => _tag == 0;

    /// <summary>
    /// Whether <paramref name="version"/> meets the constraint: equal to an exact version, or not
    /// below a minimum; with <paramref name="exactly"/>, a minimum is only met by itself.
    /// </summary>
    public bool IsSatisfiedBy(Version version, bool exactly) =>
        this is Exact || exactly ? version == Version : version >= Version;

    /// <summary>
    /// Both kinds log under the same "version:l" key; only the relation differs, equality for an
    /// exact version and greater-or-equal for a minimum.
    /// </summary>
    public void Write(ILogWriter writer)
    {
        if (this is Exact e)
        {
            writer.WriteEquality("version:l", e._specificVersion);
        }
        else
        {
            Typex_ILogWriter.WriteGreaterOrEqual(writer, "version:l", ((AtLeast)this)._minimumVersion);
        }
    }

    public override string ToString() => (this is Exact ? "= " : ">= ") + Version;

    /// <summary>
    /// Kind and version must both match: Exact 1.0 and AtLeast 1.0 are not equal. Version's ==
    /// operator accepts nulls.
    /// </summary>
    public bool Equals(VersionConstraint other) => other is not null && _tag == other._tag && Version == other.Version;
    public override bool Equals(object obj) => obj is VersionConstraint other && Equals(other);
    /// <summary>
    /// The structural overloads ignore the comparer passed and fall back to ordinary equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    /// <summary>
    /// Hashes the same two values that Equals compares, so equal constraints hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(_tag, Version);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    /// <summary>
    /// Null sorts below any constraint. Within a kind, versions decide. Across kinds the tag
    /// decides, so Exact 9.0 sorts before AtLeast 1.0.
    /// </summary>
    public int CompareTo(VersionConstraint other)
    {
        if (other is null) return 1;
        return _tag != other._tag ? _tag.CompareTo(other._tag) : Version.CompareTo(other.Version);
    }
    /// <summary>
    /// A null argument reaches CompareTo(null) and yields 1. An object of another type fails the
    /// cast with InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((VersionConstraint)obj);
}

/// <summary>Why the constraints on a module cannot be met together.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class VersionConstraintsConflict
{
    /// <summary>
    /// Tag 0 is MultipleExactVersions, 1 is ExactVersionBelowTopMinimumVersion and 2 is
    /// _Unconstrained. No Equals override exists, so conflicts compare by reference.
    /// </summary>
    internal readonly int _tag;

    internal VersionConstraintsConflict(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static VersionConstraintsConflict NewMultipleExactVersions(IImmutableSet<TraceableVersionConstraint> versions) => new MultipleExactVersions(versions);

    public static VersionConstraintsConflict NewExactVersionBelowTopMinimumVersion(TraceableVersionConstraint min, TraceableVersionConstraint exact) => new ExactVersionBelowTopMinimumVersion(min, exact);

    /// <summary>
    /// One shared instance, created once with the type. Resolve returns it whenever nothing
    /// constrains the module.
    /// </summary>
    public static VersionConstraintsConflict Unconstrained { get; } = new _Unconstrained();

    /// <summary>More than one exact version is required.</summary>
    [Serializable]
    public sealed class MultipleExactVersions : VersionConstraintsConflict
    {
        internal readonly IImmutableSet<TraceableVersionConstraint> _versions;
        internal MultipleExactVersions(IImmutableSet<TraceableVersionConstraint> versions) : base(0) { _versions = versions; }
        public IImmutableSet<TraceableVersionConstraint> versions => _versions;
    }

    /// <summary>The exact version required is below the highest minimum version required.</summary>
    [Serializable]
    public sealed class ExactVersionBelowTopMinimumVersion : VersionConstraintsConflict
    {
        internal readonly TraceableVersionConstraint _min;
        internal readonly TraceableVersionConstraint _exact;
        internal ExactVersionBelowTopMinimumVersion(TraceableVersionConstraint min, TraceableVersionConstraint exact) : base(1) { _min = min; _exact = exact; }
        public TraceableVersionConstraint min => _min;
        public TraceableVersionConstraint exact => _exact;
    }

    /// <summary>Nothing constrains the version.</summary>
    [Serializable]
    public sealed class _Unconstrained : VersionConstraintsConflict
    {
        internal _Unconstrained() : base(2) { }
    }

    /// <summary>
    /// Any case that is neither of the first two, which can only be _Unconstrained, falls to the
    /// default arm. Each constraint prints through its own ToString.
    /// </summary>
    public override string ToString() => this switch
    {
        MultipleExactVersions m => "multiple exact versions: " + string.Join(", ", m._versions),
        ExactVersionBelowTopMinimumVersion b => "exact version " + b._exact + " below minimum " + b._min,
        _ => "unconstrained",
    };
}

/// <summary>
/// A version constraint with where it comes from: a module's own version (Intrinsic: the module at
/// its path), a module's requirement on the application (Application), or a module's dependency
/// (Dependency). The module that states it is the source module.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class TraceableVersionConstraint
{
    /// <summary>
    /// Tag 0 is Intrinsic, 1 is Application and 2 is Dependency. The Strict comparer and its hash
    /// both include it.
    /// </summary>
    internal readonly int _tag;

    internal TraceableVersionConstraint(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>The module's own version, exactly.</summary>
    [Serializable]
    public sealed class Intrinsic : TraceableVersionConstraint
    {
        internal readonly FilePath item1;
        internal readonly Module item2;
        internal Intrinsic(FilePath item1, Module item2) : base(0) { this.item1 = item1; this.item2 = item2; }
        public FilePath Item1 => item1;
        public Module Item2 => item2;
    }

    /// <summary>The application version that a module (found at a path, from a source) requires.</summary>
    [Serializable]
    public sealed class Application : TraceableVersionConstraint
    {
        internal readonly FilePath item1;
        internal readonly Module item2;
        internal readonly ModuleSource item3;
        internal readonly VersionConstraint item4;
        internal Application(FilePath item1, Module item2, ModuleSource item3, VersionConstraint item4) : base(1) { this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; }
        public FilePath Item1 => item1;
        public Module Item2 => item2;
        public ModuleSource Item3 => item3;
        public VersionConstraint Item4 => item4;
    }

    /// <summary>The version of a dependency that a module (found at a path, from a source) requires.</summary>
    [Serializable]
    public sealed class Dependency : TraceableVersionConstraint
    {
        internal readonly FilePath item1;
        internal readonly Module item2;
        internal readonly ModuleDependency item3;
        internal readonly ModuleSource item4;
        internal readonly VersionConstraint item5;
        internal Dependency(FilePath item1, Module item2, ModuleDependency item3, ModuleSource item4, VersionConstraint item5) : base(2) { this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; this.item5 = item5; }
        public FilePath Item1 => item1;
        public Module Item2 => item2;
        public ModuleDependency Item3 => item3;
        public ModuleSource Item4 => item4;
        public VersionConstraint Item5 => item5;
    }

    /// <summary>
    /// No VersionConstraint is stored for this kind. Constraint derives an Exact one from the
    /// module's version each time it is read.
    /// </summary>
    public static TraceableVersionConstraint FromIntrinsic(FilePath path, Module module) => new Intrinsic(path, module);

    /// <summary>The module's requirement on the application; None when it states none.</summary>
    public static FSharpOption<TraceableVersionConstraint> FromApplication(FilePath path, Module module, ModuleSource source)
    {
        // F# represents None as null, so a module that states no required version gives None
        // rather than a constraint.
        FSharpOption<VersionConstraint> required = Typex_Module.ParseRequiredVersion(module);
        return required == null ? null : FSharpOption<TraceableVersionConstraint>.Some(new Application(path, module, source, required.Value));
    }

    /// <summary>The module's requirement on a dependency; a dependency without a version needs any version.</summary>
    public static TraceableVersionConstraint FromDependency(FilePath path, Module module, ModuleDependency dependency, ModuleSource source)
    {
        // A dependency that states no version gets a minimum of 0.0.0.0. In Resolve it still
        // counts as a constraint, so it can become the top result when nothing higher is present.
        FSharpOption<VersionConstraint> required = Typex_Module.DependencyVersionConstraint(dependency);
        return new Dependency(path, module, dependency, source, required != null ? required.Value : VersionConstraint.NewAtLeast(new Version(0, 0, 0, 0)));
    }

    /// <summary>
    /// The default arm casts to Dependency, since the other two kinds are matched first. For
    /// Intrinsic, a new Exact is built from the module version on every read.
    /// </summary>
    public VersionConstraint Constraint => this switch
    {
        Intrinsic i => VersionConstraint.NewExact(Typex_Module.ModuleVersion(i.item2)),
        Application a => a.item4,
        _ => ((Dependency)this).item5,
    };

    /// <summary>The module that states the constraint.</summary>
    public Module SourceModule => this switch
    {
        Intrinsic i => i.item2,
        Application a => a.item2,
        _ => ((Dependency)this).item2,
    };

    /// <summary>
    /// Every kind carries a path as its first item, so all three arms return a value.
    /// </summary>
    public FilePath Path => this switch
    {
        Intrinsic i => i.item1,
        Application a => a.item1,
        _ => ((Dependency)this).item1,
    };

    /// <summary>Where the source module was found; null for a module's own (intrinsic) version.</summary>
    public ModuleSource ModuleSource => this switch
    {
        Application a => a.item3,
        Dependency d => d.item4,
        _ => null,
    };

    /// <summary>
    /// Picks a log action per kind and runs it with null as the F# unit argument. The argument
    /// order differs: Intrinsic passes the derived Constraint then path and module. Application
    /// passes its constraint, source, path and module. Dependency adds the dependency last.
    /// </summary>
    public void Write(ILogWriter writer)
    {
        FSharpFunc<Unit, Unit> details = this switch
        {
            Intrinsic i => new VersionConstraintLog.ModuleLogAction(writer, Constraint, i.item1, i.item2),
            Application a => new VersionConstraintLog.ModuleSourceLogAction(writer, a.item4, a.item3, a.item1, a.item2),
            _ => new VersionConstraintLog.ModuleDependencyLogAction(writer, ((Dependency)this).item5, ((Dependency)this).item4, ((Dependency)this).item1, ((Dependency)this).item2, ((Dependency)this).item3),
        };
        details.Invoke(null);
    }

    public override string ToString() =>
        Constraint + " (" + GetType().Name + " of " + SourceModule.publisherName + " › " + SourceModule.moduleName + " › " + SourceModule.versionText + ")";

    /// <summary>
    /// Equality and hashing both go through the Strict comparer, so sets and dictionaries keyed by
    /// these constraints behave like Strict.
    /// </summary>
    public override bool Equals(object obj) => obj is TraceableVersionConstraint other && TraceableVersionConstraintEqualityComparer.Strict.Equals(this, other);

    public override int GetHashCode() => TraceableVersionConstraintEqualityComparer.Strict.GetHashCode(this);

    /// <summary>
    /// The structural overloads ignore the comparer passed in.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}

/// <summary>What two traceable constraints are compared by.</summary>
public enum TraceableVersionConstraintEqualityComparerCriteria
{
    /// <summary>The kind, path, source module, source, dependency and constraint.</summary>
    Strict,
    /// <summary>The version constraint alone.</summary>
    JustVersionConstraints,
}

public sealed class TraceableVersionConstraintEqualityComparer : IEqualityComparer<TraceableVersionConstraint>
{
    /// <summary>
    /// Set outside this class, during VersionConstraintLog's type initialization. They stay null
    /// until EnsureInit has run it.
    /// </summary>
    internal static TraceableVersionConstraintEqualityComparer strictInstance;
    internal static TraceableVersionConstraintEqualityComparer justVersionConstraintsInstance;
    /// <summary>
    /// Read with Volatile.Read. A value below 3 means initialization has not finished, so
    /// EnsureInit triggers it.
    /// </summary>
    internal static int InitState;

    private readonly TraceableVersionConstraintEqualityComparerCriteria criteria;

    public TraceableVersionConstraintEqualityComparer(TraceableVersionConstraintEqualityComparerCriteria criteria)
    {
        this.criteria = criteria;
    }

    /// <summary>The shared instances are made by the file's initialization (in VersionConstraintLog).</summary>
    private static void EnsureInit()
    {
        // RunClassConstructor runs VersionConstraintLog's type initializer at most once. Later
        // calls do nothing, so the check is only a shortcut.
        if (Volatile.Read(ref InitState) < 3)
        {
            RuntimeHelpers.RunClassConstructor(typeof(VersionConstraintLog).TypeHandle);
        }
    }

    public static TraceableVersionConstraintEqualityComparer Strict
    {
        get { EnsureInit(); return strictInstance; }
    }

    public static TraceableVersionConstraintEqualityComparer JustVersionConstraints
    {
        get { EnsureInit(); return justVersionConstraintsInstance; }
    }

    /// <summary>
    /// The version constraints are compared first under both criteria; JustVersionConstraints stops
    /// there. For example, two Dependency constraints on at least 1.0 from different modules are
    /// equal under JustVersionConstraints but distinct under Strict.
    /// </summary>
    public bool Equals(TraceableVersionConstraint x, TraceableVersionConstraint y)
    {
        if (ReferenceEquals(x, y)) return true;
        if (x is null || y is null) return false;
        if (!x.Constraint.Equals(y.Constraint)) return false;
        if (criteria == TraceableVersionConstraintEqualityComparerCriteria.JustVersionConstraints) return true;
        // Strict also requires the same kind, path, source module and module source; two null
        // sources, as on intrinsic constraints, count as equal. The cast of y to Dependency holds
        // because the tags already matched.
        return x._tag == y._tag
            && x.Path.Equals(y.Path)
            && x.SourceModule.Equals(y.SourceModule)
            && Equals(x.ModuleSource, y.ModuleSource)
            && (x is not TraceableVersionConstraint.Dependency dx || dx.item3.Equals(((TraceableVersionConstraint.Dependency)y).item3));
    }

    /// <summary>
    /// Strict hashes only the tag, the constraint and the source module's guid, a subset of what it
    /// compares. Constraints that differ only in path or source land in the same bucket and are
    /// still told apart by Equals.
    /// </summary>
    public int GetHashCode(TraceableVersionConstraint obj) =>
        criteria == TraceableVersionConstraintEqualityComparerCriteria.JustVersionConstraints
            ? obj.Constraint.GetHashCode()
            : HashCode.Combine(obj._tag, obj.Constraint, obj.SourceModule.moduleGuid);
}

/// <summary>Picks versions out of traceable constraints.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ConstraintVersions
{
    /// <summary>
    /// Reads through Constraint, so for an intrinsic constraint this is the module's own version.
    /// </summary>
    public static Version VersionOf(TraceableVersionConstraint constraint) => constraint.Constraint.Version;

    /// <summary>The constraint when it is a minimum version (a candidate for the latest minimum).</summary>
    public static FSharpValueOption<TraceableVersionConstraint> TryLatest(TraceableVersionConstraint constraint) =>
        constraint.Constraint is VersionConstraint.AtLeast
            ? FSharpValueOption<TraceableVersionConstraint>.NewValueSome(constraint)
            : FSharpValueOption<TraceableVersionConstraint>.ValueNone;
}

/// <summary>
/// The set of constraints on one module, and what they resolve to: the exact version when one is
/// required, else the highest minimum version.
/// </summary>
[Serializable]
public sealed class ResolvableVersionConstraints : IEquatable<ResolvableVersionConstraints>
{
    /// <summary>
    /// Keeps the comparer of the set it was given. Add, Except and Union return sets with that same
    /// comparer, so every derived instance keeps the criteria of its first set.
    /// </summary>
    internal readonly ImmutableHashSet<TraceableVersionConstraint> item;

    public ResolvableVersionConstraints(ImmutableHashSet<TraceableVersionConstraint> item)
    {
        this.item = item;
    }

    /// <summary>
    /// An empty set that uses the Strict comparer. Starting from it keeps all later sets Strict.
    /// </summary>
    public static ResolvableVersionConstraints Unconstrained { get; } =
        new ResolvableVersionConstraints(ImmutableHashSet.Create<TraceableVersionConstraint>(TraceableVersionConstraintEqualityComparer.Strict));

    public IEnumerable<TraceableVersionConstraint> Item => item;

    /// <summary>
    /// None returns this same instance. Adding a constraint that is already present under the set's
    /// comparer gives an equal set.
    /// </summary>
    public ResolvableVersionConstraints Add(FSharpOption<TraceableVersionConstraint> constraint) =>
        constraint == null ? this : new ResolvableVersionConstraints(item.Add(constraint.Value));

    /// <summary>
    /// Removes other's constraints, matched with this set's comparer, not other's.
    /// </summary>
    public ResolvableVersionConstraints Difference(ResolvableVersionConstraints other) =>
        new ResolvableVersionConstraints(item.Except(other.item));

    public ResolvableVersionConstraints Union(ResolvableVersionConstraints other) =>
        new ResolvableVersionConstraints(item.Union(other.item));

    /// <summary>
    /// Intrinsic constraints have a null ModuleSource and never match.
    /// </summary>
    public bool HasModuleSource(ModuleSource source) => item.Any(c => c.ModuleSource != null && c.ModuleSource.Equals(source));

    /// <summary>Whether a constraint comes from a module that propagates its dependencies.</summary>
    public bool HasPropagatorConstraintSource => item.Any(c => c is not TraceableVersionConstraint.Intrinsic && Typex_Module.PropagatesDependencies(c.SourceModule));

    /// <summary>
    /// The single version constraint that meets every constraint: the exact version when one is
    /// required (it must not be below any minimum), else the highest minimum.
    /// </summary>
    public FSharpResult<VersionConstraint, VersionConstraintsConflict> Resolve
    {
        get
        {
            // Gathers the exact constraints in the set's iteration order, which is not defined.
            // The checks below make the choice of exacts[0] harmless for the resolved value.
            var exacts = item.Where(c => c.Constraint.IsExactConstraint).ToList();
            // Sorts VersionConstraintLog's sequence over the set with its descending version
            // comparer and takes the first item. The result is null when that sequence is empty.
            TraceableVersionConstraint topMinimum = SeqModule.SortWith(VersionConstraintLog.VersionDescendingComparer.Instance,
                new VersionConstraintLog.TraceableConstraintSequence(item, null, 0, null)).FirstOrDefault();
            if (exacts.Select(ConstraintVersions.VersionOf).Distinct().Count() > 1)
            {
                return FSharpResult<VersionConstraint, VersionConstraintsConflict>.NewError(
                    VersionConstraintsConflict.NewMultipleExactVersions(ImmutableHashSet.CreateRange(TraceableVersionConstraintEqualityComparer.Strict, exacts)));
            }
            if (exacts.Count > 0)
            {
                // All exacts now have one version, so exacts[0] stands for them. Exact 1.5 with
                // top minimum 2.0 is a conflict; exact 2.0 with minimum 2.0 is accepted, since
                // only strictly below fails.
                if (topMinimum != null && ConstraintVersions.VersionOf(exacts[0]) < ConstraintVersions.VersionOf(topMinimum))
                {
                    return FSharpResult<VersionConstraint, VersionConstraintsConflict>.NewError(
                        VersionConstraintsConflict.NewExactVersionBelowTopMinimumVersion(topMinimum, exacts[0]));
                }
                return FSharpResult<VersionConstraint, VersionConstraintsConflict>.NewOk(exacts[0].Constraint);
            }
            // With no exact constraint the top minimum's constraint wins. An empty set ends here
            // as Unconstrained.
            return topMinimum != null
                ? FSharpResult<VersionConstraint, VersionConstraintsConflict>.NewOk(topMinimum.Constraint)
                : FSharpResult<VersionConstraint, VersionConstraintsConflict>.NewError(VersionConstraintsConflict.Unconstrained);
        }
    }

    /// <summary>
    /// Logs every constraint in set order, then the Resolve outcome through VersionConstraintLog's
    /// action.
    /// </summary>
    public void Write(ILogWriter writer)
    {
        foreach (TraceableVersionConstraint constraint in item)
        {
            constraint.Write(writer);
        }
        new VersionConstraintLog.ResolveResultLogAction { @this = this, writer = writer }.Invoke(null);
    }

    /// <summary>
    /// Compares the two sets as sets, using this set's comparer.
    /// </summary>
    public bool Equals(ResolvableVersionConstraints other) => other is not null && item.SetEquals(other.item);
    public override bool Equals(object obj) => obj is ResolvableVersionConstraints other && Equals(other);
    /// <summary>
    /// Only the count is hashed. That matches Equals, since equal sets have equal counts, but sets
    /// of the same size all share a hash.
    /// </summary>
    public override int GetHashCode() => item.Count;
    public override string ToString() => "{" + string.Join("; ", item) + "}";
}

/// <summary>A constraint added to a module status that the module's resolution does not meet.</summary>
public sealed class UnsatisfiableVersionConstraintException : Exception
{
    /// <summary>
    /// The module status the constraint was added to and the constraint it does not meet; both are
    /// kept for the catcher.
    /// </summary>
    internal readonly RequiredModuleStatus target;
    internal readonly TraceableVersionConstraint versionConstraint;

    public UnsatisfiableVersionConstraintException(RequiredModuleStatus target, TraceableVersionConstraint versionConstraint)
        : base("The resolved module does not meet the version constraint " + versionConstraint + ".")
    {
        this.target = target;
        this.versionConstraint = versionConstraint;
    }
}

/// <summary>A constraint added to a module status that conflicts with the constraints already there.</summary>
public sealed class UnresolvableVersionConstraintException : Exception
{
    internal readonly RequiredModuleStatus target;
    internal readonly TraceableVersionConstraint versionConstraint;

    /// <summary>
    /// The message embeds the constraint's ToString, so it names the kind and the source module.
    /// </summary>
    public UnresolvableVersionConstraintException(RequiredModuleStatus target, TraceableVersionConstraint versionConstraint)
        : base("The version constraint " + versionConstraint + " conflicts with the constraints already required.")
    {
        this.target = target;
        this.versionConstraint = versionConstraint;
    }
}

/// <summary>A module's version constraints could not be met, with the state of the resolution at that point.</summary>
public sealed class ModuleResolutionException : Exception
{
    /// <summary>
    /// inner must not be null, because its Message goes into this message and it becomes
    /// InnerException. The resolution state is kept, as the map of required modules at the time of
    /// failure.
    /// </summary>
    public ModuleResolutionException(ModuleRef moduleRef, RequiredModuleStatus target, TraceableVersionConstraint versionConstraint, FSharpMap<ModuleRef, RequiredModuleStatus> requiredModules, Exception inner)
        : base("Unable to resolve " + moduleRef + ": " + inner.Message, inner)
    {
        ModuleRef = moduleRef;
        Target = target;
        VersionConstraint = versionConstraint;
        RequiredModules = requiredModules;
    }

    public ModuleRef ModuleRef { get; }
    public RequiredModuleStatus Target { get; }
    public TraceableVersionConstraint VersionConstraint { get; }
    public FSharpMap<ModuleRef, RequiredModuleStatus> RequiredModules { get; }
}
