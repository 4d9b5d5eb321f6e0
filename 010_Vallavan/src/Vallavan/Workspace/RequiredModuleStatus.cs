using System;
using System.Collections;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// What resolution knows about one required module: the version constraints gathered on it, and
/// the module it resolved to (if any). Adding a constraint or a resolution gives a new status and
/// fails when the two no longer fit.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class RequiredModuleStatus : IEquatable<RequiredModuleStatus>
{
    internal readonly ResolvableVersionConstraints versionConstraints;
    internal readonly FSharpValueOption<ResolvedModule> moduleResolution;

    public RequiredModuleStatus(ResolvableVersionConstraints versionConstraints, FSharpValueOption<ResolvedModule> resolution)
    {
        this.versionConstraints = versionConstraints;
        moduleResolution = resolution;
    }

    public ResolvableVersionConstraints Constraints => versionConstraints;

    internal ResolvableVersionConstraints constraints => versionConstraints;

    /// <summary>The version constraints, under their compiled name.</summary>
    internal ResolvableVersionConstraints gatheredConstraints => versionConstraints;

    public FSharpValueOption<ResolvedModule> Resolution => moduleResolution;

    internal FSharpValueOption<ResolvedModule> resolution => moduleResolution;

    /// <summary>Whether the module is required through a dependency that another module propagated.</summary>
    public bool IsPropagatedDependency => versionConstraints.item.Any(c =>
        c is TraceableVersionConstraint.Dependency d && d.item3.dependencyMagic != null && d.item3.dependencyMagic.Value.Equals(DependencyMagic.Propagated));

    /// <summary>
    /// Adds a constraint: it must resolve together with the others
    /// (else UnresolvableVersionConstraintException) and be met by the resolution, if there is one
    /// (else UnsatisfiableVersionConstraintException).
    /// </summary>
    public RequiredModuleStatus AddVersionConstraint(ModuleRef moduleRef, TraceableVersionConstraint versionConstraint)
    {
        ResolvableVersionConstraints added = versionConstraints.Add(FSharpOption<TraceableVersionConstraint>.Some(versionConstraint));
        if (added.Resolve.IsError)
        {
            throw new UnresolvableVersionConstraintException(this, versionConstraint);
        }
        if (moduleResolution.IsSome && !versionConstraint.Constraint.IsSatisfiedBy(moduleResolution.Item.resolvedVersion, false))
        {
            throw new UnsatisfiableVersionConstraintException(this, versionConstraint);
        }
        return new RequiredModuleStatus(added, moduleResolution);
    }

    public RequiredModuleStatus AddVersionConstraints(ModuleRef moduleRef, ResolvableVersionConstraints constraints)
    {
        RequiredModuleStatus status = this;
        foreach (TraceableVersionConstraint constraint in constraints.item)
        {
            status = status.AddVersionConstraint(moduleRef, constraint);
        }
        return status;
    }

    /// <summary>
    /// Adds a requirement on the application version that no module states (so its source module
    /// is the empty module).
    /// </summary>
    public RequiredModuleStatus AddApplicationMagic(VersionConstraint versionConstraint) =>
        AddVersionConstraint(ModuleRef.Application, new TraceableVersionConstraint.Application(FilePath.Empty, Modules.Empty, ModuleSource.Workspace, versionConstraint));

    /// <summary>Sets the resolution; every constraint must be met by the resolved version.</summary>
    public RequiredModuleStatus AddResolution(ModuleRef moduleRef, ResolvedModule resolution)
    {
        foreach (TraceableVersionConstraint constraint in versionConstraints.item)
        {
            if (!constraint.Constraint.IsSatisfiedBy(resolution.resolvedVersion, false))
            {
                throw new UnsatisfiableVersionConstraintException(this, constraint);
            }
        }
        return new RequiredModuleStatus(versionConstraints, FSharpValueOption<ResolvedModule>.NewValueSome(resolution));
    }

    /// <summary>
    /// Whether a module can be this required module: it is the one the reference names, and its
    /// version meets every constraint (with <paramref name="exactly"/>, equals every version named).
    /// </summary>
    public bool Matches(ModuleRef moduleRef, Module module, bool exactly)
    {
        if (!Typex_Module.MatchesRef(module, moduleRef))
        {
            return false;
        }
        Version version = Typex_Module.ModuleVersion(module);
        return versionConstraints.item.All(c => c.Constraint.IsSatisfiedBy(version, exactly));
    }

    public bool Equals(RequiredModuleStatus other) =>
        other is not null && versionConstraints.Equals(other.versionConstraints) && moduleResolution.Equals(other.moduleResolution);

    public override bool Equals(object obj) => obj is RequiredModuleStatus other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(versionConstraints, moduleResolution);

    public override string ToString() => versionConstraints + (moduleResolution.IsSome ? " => " + moduleResolution.Item : " (unresolved)");
}

/// <summary>
/// A module chosen for a required module: its version, the order in which it was chosen, its path
/// (and physical path), its definition, the package's signature and cache commit (for packages),
/// where it comes from, the discovery that found it, and the reference it was chosen for.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ResolvedModule : IEquatable<ResolvedModule>, IStructuralEquatable
{
    internal readonly Version resolvedVersion;
    internal readonly uint resolvedOrder;
    internal readonly FilePath modulePath;
    internal readonly FSharpOption<FilePath> physicalPath;
    internal readonly Module moduleDefinition;
    internal readonly FSharpOption<PackageSignature> packageSignature;
    internal readonly FSharpOption<PackageCommit> packageCommit;
    internal readonly ModuleSource moduleSource;
    internal readonly FSharpOption<WorkspaceDiscovery> sourceDiscovery;
    internal readonly ModuleRef requestedModuleRef;

    public ResolvedModule(Version resolvedVersion, uint resolvedOrder, FilePath modulePath, FSharpOption<FilePath> physicalPath, Module moduleDefinition, FSharpOption<PackageSignature> packageSignature, FSharpOption<PackageCommit> packageCommit, ModuleSource moduleSource, FSharpOption<WorkspaceDiscovery> sourceDiscovery, ModuleRef requestedModuleRef)
    {
        this.resolvedVersion = resolvedVersion;
        this.resolvedOrder = resolvedOrder;
        this.modulePath = modulePath;
        this.physicalPath = physicalPath;
        this.moduleDefinition = moduleDefinition;
        this.packageSignature = packageSignature;
        this.packageCommit = packageCommit;
        this.moduleSource = moduleSource;
        this.sourceDiscovery = sourceDiscovery;
        this.requestedModuleRef = requestedModuleRef;
    }

    public Version Version => resolvedVersion;
    public uint Order => resolvedOrder;
    public FilePath Path => modulePath;
    public FilePath File => modulePath;
    internal FilePath moduleFilePath => modulePath;
    public FSharpOption<FilePath> PhysicalPath => physicalPath;
    public Module Module => moduleDefinition;
    internal Module definedModule => moduleDefinition;
    public FSharpOption<PackageSignature> Signature => packageSignature;
    public FSharpOption<PackageCommit> Commit => packageCommit;
    public ModuleSource Source => moduleSource;
    public ModuleSource Kind => moduleSource;
    internal ModuleSource sourceKind => moduleSource;
    internal ModuleRef requestedRef => requestedModuleRef;
    public FSharpOption<WorkspaceDiscovery> Discovery => sourceDiscovery;
    public ModuleRef Ref => requestedModuleRef;

    public bool Equals(ResolvedModule other) =>
        other is not null && resolvedVersion == other.resolvedVersion && resolvedOrder == other.resolvedOrder
        && modulePath.Equals(other.modulePath) && moduleDefinition.Equals(other.moduleDefinition)
        && moduleSource.Equals(other.moduleSource) && requestedModuleRef.Equals(other.requestedModuleRef);

    public override bool Equals(object obj) => obj is ResolvedModule other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => HashCode.Combine(moduleDefinition.moduleGuid, resolvedVersion, resolvedOrder, modulePath);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();

    public override string ToString() => Typex_Module.DescribeWithId(moduleDefinition) + " from " + moduleSource + " at " + modulePath.Name;
}
