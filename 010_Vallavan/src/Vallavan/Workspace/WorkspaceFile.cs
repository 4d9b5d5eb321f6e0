/*
 * Wraps either a module file or a compilation unit file as one value with structural equality, so
 * both kinds can share one collection or dictionary and be told apart by Tag. Equality and hashing
 * look at the tag first and then at the single wrapped item, using F# generic equality. Two values
 * are therefore equal only when they are the same case holding equal items.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A file of a workspace module: its module file (app.json or NavxManifest.xml) or one of its compilation units.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class WorkspaceFile : IEquatable<WorkspaceFile>, IStructuralEquatable
{
    internal readonly int _tag;

    internal WorkspaceFile(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int ModuleFile = 0;
        public const int CompilationUnitFile = 1;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static WorkspaceFile NewModuleFile(global::Vallavan.Workspace.ModuleFile item) => new ModuleFile(item);
    public bool IsModuleFile => _tag == 0;

    [Serializable]
    public sealed class ModuleFile : WorkspaceFile
    {
        /// <summary>
        /// global:: is needed because this nested case class has the same name as the wrapped type
        /// in the namespace.
        /// </summary>
        internal readonly global::Vallavan.Workspace.ModuleFile item;
        internal ModuleFile(global::Vallavan.Workspace.ModuleFile item) : base(0)
        {
            this.item = item;
        }
        public global::Vallavan.Workspace.ModuleFile Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static WorkspaceFile NewCompilationUnitFile(global::Vallavan.Workspace.CompilationUnitFile item) => new CompilationUnitFile(item);
    public bool IsCompilationUnitFile => _tag == 1;

    [Serializable]
    public sealed class CompilationUnitFile : WorkspaceFile
    {
        internal readonly global::Vallavan.Workspace.CompilationUnitFile item;
        internal CompilationUnitFile(global::Vallavan.Workspace.CompilationUnitFile item) : base(1)
        {
            this.item = item;
        }
        public global::Vallavan.Workspace.CompilationUnitFile Item => item;
    }

    private object[] Payload => _tag switch
    {
        0 => new object[] { ((ModuleFile)this).item },
        1 => new object[] { ((CompilationUnitFile)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "ModuleFile", "CompilationUnitFile" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(WorkspaceFile obj, IEqualityComparer comp)
    {
        // Different tags are different cases and never equal. Equal tags give both payloads the
        // same length, so the loop never reads past the end of b.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    /// <summary>
    /// IEquatable equality uses the equivalence-relation comparer from FSharp.Core, while the
    /// object hash below uses GenericEqualityComparer.
    /// </summary>
    public bool Equals(WorkspaceFile obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is WorkspaceFile other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceFile other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // Seeds with the tag and folds in each payload hash with shifts and a fixed constant, in
        // unchecked arithmetic so overflow wraps. For a ModuleFile the seed is 0 and the shifts
        // add nothing, so the hash is the constant plus the item's hash.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

}
