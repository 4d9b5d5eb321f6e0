/*
 * Identifies what a dependency points at: either the application, held as one shared _Application
 * instance with no data, or a module id wrapped in a ModuleId instance. Equality, hashing and
 * ordering check the tag first and then compare the payload items pairwise. All ModuleId values
 * with the same Guid are therefore equal and can stand in for each other as map or set keys.
 * Because Application has tag 0 and ModuleId tag 1, the application always sorts before any module
 * id.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// What a dependency requires: the application (the platform's base modules, however they are named) or one module by id. Map keys order the application first, then module ids.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ModuleRef : IEquatable<ModuleRef>, IStructuralEquatable, IComparable<ModuleRef>, IComparable, IStructuralComparable
{
    internal readonly int _tag;

    internal ModuleRef(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Application = 0;
        public const int ModuleId = 1;
    }

    internal static readonly ModuleRef _unique_Application = new _Application();
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ModuleRef Application => _unique_Application;
    public bool IsApplication => _tag == 0;

    [Serializable]
    public sealed class _Application : ModuleRef
    {
        internal _Application() : base(0) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static ModuleRef NewModuleId(Guid item) => new ModuleId(item);
    public bool IsModuleId => _tag == 1;

    [Serializable]
    public sealed class ModuleId : ModuleRef
    {
        internal readonly Guid item;
        internal ModuleId(Guid item) : base(1)
        {
            this.item = item;
        }
        public Guid Item => item;
    }

    /// <summary>
    /// Application yields an empty array, so equality and comparison between two application values
    /// stop after the tag check and report a match.
    /// </summary>
    private object[] Payload => _tag switch
    {
        1 => new object[] { ((ModuleId)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Application", "ModuleId" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    /// <summary>
    /// A null argument or a different case is never equal; two ModuleId values are equal when the
    /// comparer finds their Guids equal.
    /// </summary>
    public bool Equals(ModuleRef obj, IEqualityComparer comp)
    {
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(ModuleRef obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is ModuleRef other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is ModuleRef other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        // Starting from the tag gives Application a hash of 0, since it has no payload. A module
        // id hashes to -1640531527 plus the Guid's hash plus 64 (1 shifted left by 6; 1 shifted
        // right by 2 is 0).
        int hash = _tag;
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public int CompareTo(ModuleRef obj, IComparer comp)
    {
        if (obj is null) return 1;
        // Different cases are ordered by tag alone, giving -1 or 1 without looking at any Guid.
        if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }
    public int CompareTo(ModuleRef obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((ModuleRef)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ModuleRef)obj, comp);

    /// <summary>The application case, under the name the union gives it.</summary>
    

}
