/*
 * Describes one change to a required module's status as a four-way tagged union. The cases are a
 * traceable version constraint on a target module, an application version constraint on a target
 * with or without the application Module, and a resolved module. Each factory builds the matching
 * sealed subclass, whose base constructor records the tag. The private Payload array lists that
 * case's fields, so ToString, Equals and GetHashCode can treat all cases alike. Equality is
 * structural over those fields, and the type offers no ordering.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// One change to the status of a required module: a version constraint, an application version requirement (optionally stating the application module), or a resolution.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ChangeModuleStatus : IEquatable<ChangeModuleStatus>, IStructuralEquatable
{
    /// <summary>
    /// Fixed per instance by the subclass constructor, from 0 to 3 in the order of Tags. Payload
    /// casts this to the subclass the tag names.
    /// </summary>
    internal readonly int _tag;

    internal ChangeModuleStatus(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int AddVersionConstraint = 0;
        public const int AddApplicationMagicVersionContraint = 1;
        public const int AddApplicationMagicVersionContraint2 = 2;
        public const int AddResolution = 3;
    }

    /// <summary>
    /// Both factories below build the same case. The second takes the target module first and
    /// passes the arguments on reordered, so the instances they build compare equal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static ChangeModuleStatus NewAddVersionConstraint(TraceableVersionConstraint _versionConstraint, ModuleRef _targetModuleRef) => new AddVersionConstraint(_versionConstraint, _targetModuleRef);
    /// <summary>The same case, named target first (as the application's own constraint is added).</summary>
    public static ChangeModuleStatus NewAddVersionConstraint(ModuleRef _targetModuleRef, TraceableVersionConstraint _versionConstraint) => new AddVersionConstraint(_versionConstraint, _targetModuleRef);
    public bool IsAddVersionConstraint => _tag == 0;

    [Serializable]
    public sealed class AddVersionConstraint : ChangeModuleStatus
    {
        /// <summary>
        /// Case 0 keeps a traceable constraint, while cases 1 and 2 keep a plain VersionConstraint,
        /// so code matching on the case must read the right property type.
        /// </summary>
        internal readonly TraceableVersionConstraint _versionConstraint;
        internal readonly ModuleRef _targetModuleRef;
        internal AddVersionConstraint(TraceableVersionConstraint _versionConstraint, ModuleRef _targetModuleRef) : base(0)
        {
            this._versionConstraint = _versionConstraint;
            this._targetModuleRef = _targetModuleRef;
        }
        public TraceableVersionConstraint versionConstraint => _versionConstraint;
        public ModuleRef targetModuleRef => _targetModuleRef;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static ChangeModuleStatus NewAddApplicationMagicVersionContraint(VersionConstraint _versionConstraint, ModuleRef _targetModuleRef) => new AddApplicationMagicVersionContraint(_versionConstraint, _targetModuleRef);
    public bool IsAddApplicationMagicVersionContraint => _tag == 1;

    [Serializable]
    public sealed class AddApplicationMagicVersionContraint : ChangeModuleStatus
    {
        internal readonly VersionConstraint _versionConstraint;
        internal readonly ModuleRef _targetModuleRef;
        internal AddApplicationMagicVersionContraint(VersionConstraint _versionConstraint, ModuleRef _targetModuleRef) : base(1)
        {
            this._versionConstraint = _versionConstraint;
            this._targetModuleRef = _targetModuleRef;
        }
        public VersionConstraint versionConstraint => _versionConstraint;
        public ModuleRef targetModuleRef => _targetModuleRef;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]

    public static ChangeModuleStatus NewAddApplicationMagicVersionContraint2(VersionConstraint _versionConstraint, Module _application, ModuleRef _targetModuleRef) => new AddApplicationMagicVersionContraint2(_versionConstraint, _application, _targetModuleRef);
    public bool IsAddApplicationMagicVersionContraint2 => _tag == 2;

    [Serializable]
    public sealed class AddApplicationMagicVersionContraint2 : ChangeModuleStatus
    {
        internal readonly VersionConstraint _versionConstraint;
        /// <summary>
        /// Only this case carries the application Module. It sits between the constraint and the
        /// target in Payload, so it takes part in equality and hashing.
        /// </summary>
        internal readonly Module _application;
        internal readonly ModuleRef _targetModuleRef;
        internal AddApplicationMagicVersionContraint2(VersionConstraint _versionConstraint, Module _application, ModuleRef _targetModuleRef) : base(2)
        {
            this._versionConstraint = _versionConstraint;
            this._application = _application;
            this._targetModuleRef = _targetModuleRef;
        }
        public VersionConstraint versionConstraint => _versionConstraint;
        public Module application => _application;
        public ModuleRef targetModuleRef => _targetModuleRef;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]

    public static ChangeModuleStatus NewAddResolution(ResolvedModule item) => new AddResolution(item);
    public bool IsAddResolution => _tag == 3;

    [Serializable]
    public sealed class AddResolution : ChangeModuleStatus
    {
        internal readonly ResolvedModule item;
        internal AddResolution(ResolvedModule item) : base(3)
        {
            this.item = item;
        }
        public ResolvedModule Item => item;
    }

    /// <summary>
    /// Lists each case's fields in declaration order; for example,
    /// AddApplicationMagicVersionContraint2 gives three elements. A tag outside 0 to 3 would give
    /// an empty array, but the constructors only pass 0 to 3.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((AddVersionConstraint)this)._versionConstraint, ((AddVersionConstraint)this)._targetModuleRef },
        1 => new object[] { ((AddApplicationMagicVersionContraint)this)._versionConstraint, ((AddApplicationMagicVersionContraint)this)._targetModuleRef },
        2 => new object[] { ((AddApplicationMagicVersionContraint2)this)._versionConstraint, ((AddApplicationMagicVersionContraint2)this)._application, ((AddApplicationMagicVersionContraint2)this)._targetModuleRef },
        3 => new object[] { ((AddResolution)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "AddVersionConstraint", "AddApplicationMagicVersionContraint", "AddApplicationMagicVersionContraint2", "AddResolution" };

    /// <summary>
    /// Prints the case name followed by each field, separated by spaces. A null field adds an empty
    /// piece, because string.Join treats null as empty.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(ChangeModuleStatus obj, IEqualityComparer comp)
    {
        // Different tags mean different cases, which are never equal. Equal tags guarantee equal
        // payload lengths for the loop below.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    /// <summary>
    /// Without an explicit comparer, equality uses FSharp.Core's GenericEqualityERComparer, while
    /// GetHashCode below uses GenericEqualityComparer.
    /// </summary>
    public bool Equals(ChangeModuleStatus obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is ChangeModuleStatus other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is ChangeModuleStatus other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // For AddResolution (tag 3), the start value adds (3 << 6) + (3 >> 2) = 192. An item hash
        // h therefore yields -1640531527 + h + 192, wrapping on overflow.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

}
