/*
 * Represents the action changes of a page extension as a union with three cases: no change, one
 * concrete change paired with its source positions, or an ordered pair of changes. Longer runs are
 * built by nesting pairs inside pairs. Callers create values only through the static New… members
 * and the shared empty instance. They branch on Tag or the Is… flags, then cast to the case class
 * to read Item. Equality and hashing check the tag first and then the whole payload, so positions
 * count in both.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The action changes of a page extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ActionChange : IEquatable<ActionChange>, IStructuralEquatable
{
    /// <summary>
    /// These constants must match the number each case class passes to the base constructor,
    /// because the Is… flags, Equals and GetHashCode all switch on those same numbers.
    /// </summary>
    public static class Tags
    {
        public const int ActionChangeEmpty = 0;
        public const int ActionChange = 1;
        public const int ActionChangeSequence = 2;
    }

    /// <summary>
    /// Set once by the case constructor and never changed. It is the only thing that identifies the
    /// case; Equals and GetHashCode cast on it without a type check.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Every empty value is this one instance, because ActionChangeEmpty always returns it and the
    /// empty case constructor is internal.
    /// </summary>
    internal static readonly ActionChange _unique_ActionChangeEmpty = new _ActionChangeEmpty();

    /// <summary>
    /// Internal, so only the nested case classes can derive from this type and fix the tag.
    /// </summary>
    internal ActionChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ActionChange ActionChangeEmpty => _unique_ActionChangeEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsActionChangeEmpty => _tag == 0;

    /// <summary>
    /// Wraps one concrete change with the positions it came from. The tuple is stored as given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ActionChange NewActionChange(ValueTuple<ConcreteActionChange, ImmutableArray<Position>> item) => new _ActionChange(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsActionChange => _tag == 1;

    /// <summary>
    /// Pairs two changes in order. Either side may itself be a sequence or the empty value, so a
    /// chain of three changes is a pair whose second item is another pair.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ActionChange NewActionChangeSequence(ValueTuple<ActionChange, ActionChange> item) => new ActionChangeSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsActionChangeSequence => _tag == 2;

    [Serializable]
    internal sealed class _ActionChangeEmpty : ActionChange
    {
        internal _ActionChangeEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _ActionChange : ActionChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ConcreteActionChange, ImmutableArray<Position>> item;

        internal _ActionChange(ValueTuple<ConcreteActionChange, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<ConcreteActionChange, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ActionChangeSequence : ActionChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ActionChange, ActionChange> item;

        internal ActionChangeSequence(ValueTuple<ActionChange, ActionChange> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ActionChange, ActionChange> Item => item;
    }

    /// <summary>
    /// Returns false for null or a different tag. Both empty values fall to the default case and
    /// compare equal. The other cases compare the whole payload tuple through the comparer,
    /// positions included.
    /// </summary>
    public bool Equals(ActionChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ActionChange)this;
                var b = (_ActionChange)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ConcreteActionChange, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ActionChangeSequence)this;
                var b = (ActionChangeSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ActionChange, ActionChange>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    public bool Equals(ActionChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ActionChange o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ActionChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag, then mixes in the payload hash. For tag 1 the seed gives (1 &lt;&lt;
    /// 6) + (1 &gt;&gt; 2) = 64, so the result is -1640531527 + payloadHash + 64. In the default
    /// unchecked context this sum wraps instead of throwing.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ActionChange)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ConcreteActionChange, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ActionChangeSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ActionChange, ActionChange>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            // Only the empty case reaches this line, so it always hashes to 0.
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same generic comparer as Equals(object), which keeps equal values with equal
    /// hashes.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Gives the debugger view the structured "%+0.8A" printout of the value instead of the type
    /// name.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActionChange, string>>(new PrintfFormat<FSharpFunc<ActionChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the full structure with "%+A", nested sequences and positions included.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActionChange, string>>(new PrintfFormat<FSharpFunc<ActionChange, string>, Unit, string, string, ActionChange>("%+A")).Invoke(this);
    }
}
