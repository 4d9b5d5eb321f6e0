/*
 * Represents the entries of a permissions property as a binary tree. There is a shared empty case,
 * a single entry holding its permission info and positions, and a sequence case that joins two
 * sub-trees. The factories allocate new nodes for the single and sequence cases. The tag each
 * nested class passes to the base constructor selects the branch in Equals and GetHashCode, which
 * cast to that class and work on its payload tuple. Equality recurses through the tree, so two
 * permission values are equal only when they have the same shape, entries and positions.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The entries of a Permissions property.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Permission : IEquatable<Permission>, IStructuralEquatable
{
    /// <summary>
    /// These values must stay in step with the tags the nested classes pass to the base constructor
    /// and with the switch cases below.
    /// </summary>
    public static class Tags
    {
        public const int PermissionEmpty = 0;
        public const int Permission = 1;
        public const int PermissionSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Only the empty case is cached. NewPermission and NewPermissionSequence allocate a new object
    /// on each call.
    /// </summary>
    internal static readonly Permission _unique_PermissionEmpty = new _PermissionEmpty();

    internal Permission(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Permission PermissionEmpty => _unique_PermissionEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPermissionEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Permission NewPermission(ValueTuple<PermissionInfo, ImmutableArray<Position>> item) => new _Permission(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPermission => _tag == 1;

    /// <summary>
    /// Either half may be another sequence or the empty case, so a list of entries can be nested in
    /// more than one way. Each nesting compares as a different value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Permission NewPermissionSequence(ValueTuple<Permission, Permission, ImmutableArray<Position>> item) => new PermissionSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPermissionSequence => _tag == 2;

    [Serializable]
    internal sealed class _PermissionEmpty : Permission
    {
        internal _PermissionEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _Permission : Permission
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<PermissionInfo, ImmutableArray<Position>> item;

        internal _Permission(ValueTuple<PermissionInfo, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<PermissionInfo, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PermissionSequence : Permission
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Permission, Permission, ImmutableArray<Position>> item;

        internal PermissionSequence(ValueTuple<Permission, Permission, ImmutableArray<Position>> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Permission, Permission, ImmutableArray<Position>> Item => item;
    }

    public bool Equals(Permission obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Equal tags mean both objects are the same nested class, which the casts below rely on.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_Permission)this;
                var b = (_Permission)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<PermissionInfo, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (PermissionSequence)this;
                var b = (PermissionSequence)obj;
                // Comparing the tuples reaches the left and right sub-permissions through the same
                // comparer, so the check descends the whole tree.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Permission, Permission, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            default:
                // Only PermissionEmpty reaches this branch, and with matching tags it is always
                // equal.
                return true;
        }
    }

    public bool Equals(Permission obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Permission o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is Permission o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_Permission)this;
                num = 1;
                // Seeded with the tag 1, this gives num = -1640531527 + (h + 64 + 0). The sequence
                // branch seeds 2 and adds 128 instead, and the empty case returns 0.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<PermissionInfo, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PermissionSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Permission, Permission, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Permission, string>>(new PrintfFormat<FSharpFunc<Permission, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Permission, string>>(new PrintfFormat<FSharpFunc<Permission, string>, Unit, string, string, Permission>("%+A")).Invoke(this);
    }
}
