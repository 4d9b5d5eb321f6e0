/*
 * Reports the outcome of one resolution step as a value. Its only case, Dependency, carries the
 * ResolvedModule that a required module was resolved to. It keeps the union shape with Tag, Is
 * properties and structural equality, so events holding equal resolved modules compare equal and
 * hash alike.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// What a resolution step did: resolved a required module (a dependency) to a module.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class WorkspaceResolutionEvent : IEquatable<WorkspaceResolutionEvent>, IStructuralEquatable
{
    internal readonly int _tag;

    internal WorkspaceResolutionEvent(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Dependency = 0;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static WorkspaceResolutionEvent NewDependency(ResolvedModule item) => new Dependency(item);
    public bool IsDependency => _tag == 0;

    [Serializable]
    public sealed class Dependency : WorkspaceResolutionEvent
    {
        internal readonly ResolvedModule item;
        internal Dependency(ResolvedModule item) : base(0)
        {
            this.item = item;
        }
        public ResolvedModule Item => item;
    }

    /// <summary>
    /// With a single case every instance has tag 0. Equals therefore reduces to comparing the two
    /// ResolvedModule values with the given comparer.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Dependency)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Dependency" };

    /// <summary>
    /// Prints as "Dependency" followed by the resolved module's ToString.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(WorkspaceResolutionEvent obj, IEqualityComparer comp)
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
    public bool Equals(WorkspaceResolutionEvent obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is WorkspaceResolutionEvent other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceResolutionEvent other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // The seed 0 adds nothing, so the hash is the fixed constant plus the resolved module's
        // hash, wrapping on overflow.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

}
