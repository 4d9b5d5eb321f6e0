/*
 * Models a procedure's access level as four cases keyed by an integer tag: Local, Internal,
 * Protected and Global. The first three each carry an immutable array of positions and are built
 * fresh by their New factory methods. Global has no data and is one shared static instance.
 * Equality needs matching tags and, for the data cases, equal position arrays. Hashing seeds each
 * data case with its tag and mixes in the array's hash, while Global hashes to its tag.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The access of a procedure.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ProcedureScope : IEquatable<ProcedureScope>, IStructuralEquatable
{
    /// <summary>
    /// These numbers must agree with each case's base-constructor argument, the Is properties, and
    /// the case labels in Equals and GetHashCode. Global is 3 and is the only case without data.
    /// </summary>
    public static class Tags
    {
        public const int Local = 0;
        public const int Internal = 1;
        public const int Protected = 2;
        public const int Global = 3;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Only Global is shared. Local, Internal and Protected values are new objects on every factory
    /// call, so test them with Equals or the Is properties, never by reference.
    /// </summary>
    internal static readonly ProcedureScope _unique_Global = new _Global();

    internal ProcedureScope(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Stores the array as given, even when empty. A Local built from an empty array is unequal to
    /// one built from a non-empty array.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ProcedureScope NewLocal(ImmutableArray<Position> item) => new Local(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLocal => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ProcedureScope NewInternal(ImmutableArray<Position> item) => new Internal(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInternal => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ProcedureScope NewProtected(ImmutableArray<Position> item) => new Protected(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProtected => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ProcedureScope Global => _unique_Global;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsGlobal => _tag == 3;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Local : ProcedureScope
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        /// <summary>
        /// The constructor is internal, so outside the assembly a Local can only be obtained from
        /// NewLocal. Internal and Protected are built the same way.
        /// </summary>
        internal Local(ImmutableArray<Position> item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ImmutableArray<Position> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Internal : ProcedureScope
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal Internal(ImmutableArray<Position> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ImmutableArray<Position> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Protected : ProcedureScope
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal Protected(ImmutableArray<Position> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ImmutableArray<Position> Item => item;
    }

    [Serializable]
    internal sealed class _Global : ProcedureScope
    {
        internal _Global() : base(3) { }
    }

    public bool Equals(ProcedureScope obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Returning on differing tags before the casts below is what keeps each cast valid.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (Local)this;
                var b = (Local)obj;
                // Two Local scopes are equal only when their position arrays are equal, so the
                // same keyword at two source locations gives unequal scopes. The Internal and
                // Protected branches follow the same rule.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (Internal)this;
                var b = (Internal)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (Protected)this;
                var b = (Protected)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            default:
                // Only Global reaches this branch, and any two Global values are equal.
                return true;
        }
    }

    public bool Equals(ProcedureScope obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ProcedureScope o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ProcedureScope o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (Local)this;
                // Seeding with tag 0 leaves both shifts at 0, so a Local hash is the constant plus
                // the array hash h. Internal seeds 1 and adds 64, and Protected seeds 2 and adds
                // 128, which keeps equal arrays under different cases apart.
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (Internal)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (Protected)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Global returns its tag, 3, in line with its data-free equality.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProcedureScope, string>>(new PrintfFormat<FSharpFunc<ProcedureScope, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProcedureScope, string>>(new PrintfFormat<FSharpFunc<ProcedureScope, string>, Unit, string, string, ProcedureScope>("%+A")).Invoke(this);
    }
}
