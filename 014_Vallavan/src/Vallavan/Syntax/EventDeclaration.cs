/*
 * Models a run of event declarations as a tag-switched union of three cases. The first is an empty
 * case. The second is a single declaration holding an F# list of annotations, an identifier, a
 * parameter declaration and source positions. The third is a sequence case that pairs two
 * declarations into a tree. Static factories build values, and Tag and the Is properties classify
 * them. Equals and GetHashCode dispatch on the tag before comparing or hashing the payload. The
 * single-declaration payload is a reference Tuple, while the sequence payload is a ValueTuple.
 * Both are compared item by item through FSharp.Core generic equality, not by identity.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The events of a control add-in or an object.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class EventDeclaration : IEquatable<EventDeclaration>, IStructuralEquatable
{
    /// <summary>
    /// These constants must match the base(n) calls of the case classes and the case labels in
    /// Equals and GetHashCode. The Is properties compare _tag against the same literal numbers.
    /// </summary>
    public static class Tags
    {
        public const int EventDeclarationEmpty = 0;
        public const int EventDeclaration = 1;
        public const int EventDeclarationSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Shared empty instance returned by EventDeclarationEmpty. Equality does not depend on it
    /// being the only one, because every tag-0 value compares equal.
    /// </summary>
    internal static readonly EventDeclaration _unique_EventDeclarationEmpty = new _EventDeclarationEmpty();

    internal EventDeclaration(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static EventDeclaration EventDeclarationEmpty => _unique_EventDeclarationEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEventDeclarationEmpty => _tag == 0;

    /// <summary>
    /// The annotation list is part of the payload and F# lists compare element by element in order.
    /// Two declarations that differ only in their annotations, or in the order of those
    /// annotations, are therefore unequal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static EventDeclaration NewEventDeclaration(Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> item) => new _EventDeclaration(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEventDeclaration => _tag == 1;

    /// <summary>
    /// Pairs two declarations. Either side may itself be a sequence or the empty case, so lists of
    /// any length and grouping can be built, and the grouping affects equality.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static EventDeclaration NewEventDeclarationSequence(ValueTuple<EventDeclaration, EventDeclaration> item) => new EventDeclarationSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEventDeclarationSequence => _tag == 2;

    [Serializable]
    internal sealed class _EventDeclarationEmpty : EventDeclaration
    {
        internal _EventDeclarationEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _EventDeclaration : EventDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> item;

        internal _EventDeclaration(Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class EventDeclarationSequence : EventDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<EventDeclaration, EventDeclaration> item;

        internal EventDeclarationSequence(ValueTuple<EventDeclaration, EventDeclaration> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<EventDeclaration, EventDeclaration> Item => item;
    }

    public bool Equals(EventDeclaration obj, IEqualityComparer comp)
    {
        // A null argument yields false rather than an exception. The object overloads reach this
        // method only with a non-null EventDeclaration, because their type pattern fails on null.
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_EventDeclaration)this;
                var b = (_EventDeclaration)obj;
                // Positions are compared along with the annotations, name and parameters. The same
                // event declared at two places in the source is not equal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (EventDeclarationSequence)this;
                var b = (EventDeclarationSequence)obj;
                // Each half of a sequence is compared with the same comparer, so the comparison
                // walks both trees, and its cost grows with their size.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<EventDeclaration, EventDeclaration>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    public bool Equals(EventDeclaration obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is EventDeclaration o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is EventDeclaration o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_EventDeclaration)this;
                num = 1;
                // Worked hash for a single declaration: num = 1 gives (1 << 6) + (1 >> 2) = 64, so
                // the result is -1640531527 + payload hash + 64. Additions wrap in the default
                // unchecked context.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (EventDeclarationSequence)this;
                num = 2;
                // For a sequence, num = 2 gives (2 << 6) + (2 >> 2) = 128 + 0 = 128, so the tag
                // offsets the combined hash of both halves.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<EventDeclaration, EventDeclaration>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only the empty case arrives here and returns 0, its tag.
                return _tag;
        }
    }

    /// <summary>
    /// Both this and Equals(object) default to GenericEqualityComparer, so values that are equal
    /// also hash alike, which dictionary and set keys depend on.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EventDeclaration, string>>(new PrintfFormat<FSharpFunc<EventDeclaration, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // The %+A format prints the union case and its payload through FSharp.Core, recursing into
        // nested declarations.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EventDeclaration, string>>(new PrintfFormat<FSharpFunc<EventDeclaration, string>, Unit, string, string, EventDeclaration>("%+A")).Invoke(this);
    }
}
