/*
 * Models the field section of a table as a small tree with four cases: empty, a full field
 * declaration, a change to an existing field named by identifier, and a sequence node that joins
 * two Field values, so longer lists are built by nesting. Each instance carries an integer tag
 * fixed in its constructor. The Is* properties, Equals and GetHashCode all switch on that tag and
 * cast to the matching nested class. Equality and hashing are structural and pass the given
 * IEqualityComparer down into every component.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The fields of a table (the header: id, name and type; then properties and positions) or the
/// field changes of a table extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Field : IEquatable<Field>, IStructuralEquatable
{
    /// <summary>
    /// These values must match the literal numbers passed to the base constructor and used in the
    /// switch statements below, which do not refer to these constants.
    /// </summary>
    public static class Tags
    {
        public const int FieldEmpty = 0;
        public const int Field = 1;
        public const int FieldModification = 2;
        public const int FieldSequence = 3;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// One shared instance serves every empty case. It holds no data, and Equals still compares
    /// empties by tag, not by reference.
    /// </summary>
    internal static readonly Field _unique_FieldEmpty = new _FieldEmpty();

    /// <summary>
    /// Internal, so only the nested case classes can set the tag, and outside code cannot add
    /// cases.
    /// </summary>
    internal Field(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Field FieldEmpty => _unique_FieldEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldEmpty => _tag == 0;

    /// <summary>
    /// The item holds the header triple of int, Identifier and TypeDefinition, then a Property and
    /// the positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Field NewField(ValueTuple<Tuple<int, Identifier, TypeDefinition>, Property, ImmutableArray<Position>> item) => new _Field(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsField => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Field NewFieldModification(ValueTuple<Identifier, Property, ImmutableArray<Position>> item) => new FieldModification(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldModification => _tag == 2;

    /// <summary>
    /// Both halves are themselves Field values, so a sequence can nest further sequences on either
    /// side.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static Field NewFieldSequence(ValueTuple<Field, Field> item) => new FieldSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldSequence => _tag == 3;

    [Serializable]
    internal sealed class _FieldEmpty : Field
    {
        internal _FieldEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _Field : Field
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Tuple<int, Identifier, TypeDefinition>, Property, ImmutableArray<Position>> item;

        internal _Field(ValueTuple<Tuple<int, Identifier, TypeDefinition>, Property, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Tuple<int, Identifier, TypeDefinition>, Property, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldModification : Field
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Property, ImmutableArray<Position>> item;

        internal FieldModification(ValueTuple<Identifier, Property, ImmutableArray<Position>> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Identifier, Property, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldSequence : Field
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Field, Field> item;

        internal FieldSequence(ValueTuple<Field, Field> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ValueTuple<Field, Field> Item => item;
    }

    public bool Equals(Field obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Differing tags end the comparison early, which also guarantees that both casts in the
        // switch below succeed.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_Field)this;
                var b = (_Field)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Tuple<int, Identifier, TypeDefinition>, Property, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (FieldModification)this;
                var b = (FieldModification)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Property, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 3:
            {
                var a = (FieldSequence)this;
                var b = (FieldSequence)obj;
                // Compares the pair component by component with the same comparer, so nested
                // fields are compared all the way down.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Field, Field>>(comp, a.item, b.item);
            }
            default:
                // Only the empty case reaches here, and it has no contents to compare.
                return true;
        }
    }

    public bool Equals(Field obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Field o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is Field o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_Field)this;
                num = 1;
                // The tag seeds the mix. With num 1, (1 << 6) + (1 >> 2) is 64, so the result is
                // -1640531527 + (hash of item + 64), and the same contents start from a different
                // value under each case.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Tuple<int, Identifier, TypeDefinition>, Property, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (FieldModification)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Property, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (FieldSequence)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Field, Field>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to its tag, 0.
                return _tag;
        }
    }

    /// <summary>
    /// Uses F#'s generic equality comparer so this hash agrees with Equals(object).
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses F# %A structured printing, with a different format string than
        // ToString.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Field, string>>(new PrintfFormat<FSharpFunc<Field, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Field, string>>(new PrintfFormat<FSharpFunc<Field, string>, Unit, string, string, Field>("%+A")).Invoke(this);
    }
}
