/*
 * Classifies a workspace file as either the module file or a compilation unit of a given
 * CompilationUnitType. Structural equality lets file kinds be compared or used as keys. Module is
 * a single shared value with no payload. CompilationUnit carries its type, and two CompilationUnit
 * values are equal when their types are equal.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// The kind of a workspace file: a module file, or a compilation unit of a given type.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class WorkspaceFileType : IEquatable<WorkspaceFileType>, IStructuralEquatable
{
    internal readonly int _tag;

    internal WorkspaceFileType(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Module = 0;
        public const int CompilationUnit = 1;
    }

    /// <summary>
    /// Module has no payload, so one shared instance serves every use of it.
    /// </summary>
    internal static readonly WorkspaceFileType _unique_Module = new _Module();
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static WorkspaceFileType Module => _unique_Module;
    public bool IsModule => _tag == 0;

    [Serializable]
    public sealed class _Module : WorkspaceFileType
    {
        internal _Module() : base(0) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static WorkspaceFileType NewCompilationUnit(CompilationUnitType item) => new CompilationUnit(item);
    public bool IsCompilationUnit => _tag == 1;

    [Serializable]
    public sealed class CompilationUnit : WorkspaceFileType
    {
        internal readonly CompilationUnitType item;
        internal CompilationUnit(CompilationUnitType item) : base(1)
        {
            this.item = item;
        }
        public CompilationUnitType Item => item;
    }

    /// <summary>
    /// Module falls through to the empty array. Its equality therefore rests on the tag alone, and
    /// its hash is just the tag, 0.
    /// </summary>
    private object[] Payload => _tag switch
    {
        1 => new object[] { ((CompilationUnit)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Module", "CompilationUnit" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(WorkspaceFileType obj, IEqualityComparer comp)
    {
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    /// <summary>
    /// IEquatable equality uses FSharp.Core's equivalence-relation comparer, while the object hash
    /// uses GenericEqualityComparer.
    /// </summary>
    public bool Equals(WorkspaceFileType obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is WorkspaceFileType other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceFileType other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // For a CompilationUnit the seed 1 gives (1<<6)+(1>>2) = 64. The hash is the fixed
        // constant plus the type's hash plus 64, wrapping on overflow.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

}
