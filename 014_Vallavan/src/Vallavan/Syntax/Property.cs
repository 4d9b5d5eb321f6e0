/*
 * Holds the property list of a declaration as a tagged union. An abstract Property stores an
 * integer tag, and each sealed nested class holds the payload for one case, usually a tuple of the
 * property's name, its value and an array of Position values. A list is a binary tree of
 * PropertySequence nodes. TryFind walks that tree left to right and stops at the first entry whose
 * name matches without regard to case. TryStringValue, TryEnumValue, TryIdentifierList and the
 * typed accessors all call TryFind and then accept only certain cases of that first match.
 * Equality and hashing check the tag first and then compare the payload through the supplied
 * comparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The properties of a declaration, as a PropertySequence tree ending in PropertyEmpty. Triggers
/// are kept among the properties as TriggerProperty.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Property : IEquatable<Property>, IStructuralEquatable
{
    /// <summary>The value of the first boolean property of that name in this property (list), if any.</summary>
    public FSharpOption<bool> TryBooleanProperty(string name) => this switch
    {
        PropertySequence s => s.Item.Item1.TryBooleanProperty(name) ?? s.Item.Item2.TryBooleanProperty(name),
        BooleanProperty b when string.Equals(b.Item.Item1.Name, name, StringComparison.OrdinalIgnoreCase) => FSharpOption<bool>.Some(b.Item.Item2),
        _ => null,
    };

    /// <summary>
    /// Integer codes for the cases. Each value is what that case's constructor passes to the base
    /// constructor and what Tag returns, so code that only needs the kind can switch on these
    /// instead of testing types. If a number here changes without the matching constructor
    /// changing, Tag and these constants disagree, and code that switches on them picks the wrong
    /// case.
    /// </summary>
    public static class Tags
    {
        /// <summary>
        /// Code of the shared empty instance. Equals has no arm for it and treats any two values
        /// with this tag as equal; GetHashCode returns the tag itself, 0.
        /// </summary>
        public const int PropertyEmpty = 0;
        /// <summary>
        /// Code of the binary node that joins two sub-lists. A node has no name of its own, so
        /// searches step into its halves instead of matching it.
        /// </summary>
        public const int PropertySequence = 1;
        /// <summary>
        /// Code of a case that carries only a position array and no name, so name-based lookups
        /// pass over it.
        /// </summary>
        public const int PropertyNull = 2;
        public const int StringProperty = 3;
        public const int EnumLiteralProperty = 4;
        public const int EnumLiteralsProperty = 5;
        public const int LabelProperty = 6;
        public const int OptionValuesProperty = 7;
        public const int MultiLanguageProperty = 8;
        public const int InterfaceImplementationsProperty = 9;
        public const int IntProperty = 10;
        /// <summary>
        /// Code of the only case TryBooleanProperty reads.
        /// </summary>
        public const int BooleanProperty = 11;
        public const int ExpressionProperty = 12;
        public const int LiteralOrEnumLiteralProperty = 13;
        public const int TableRelationProperty = 14;
        /// <summary>
        /// Code of the case whose list of branches the TableRelations accessor returns.
        /// </summary>
        public const int ViewProperty = 15;
        public const int OrderByProperty = 16;
        public const int LinkProperty = 17;
        /// <summary>
        /// Code of the case the CalcFormula accessor unwraps.
        /// </summary>
        public const int CalcFormulaProperty = 18;
        public const int FieldListProperty = 19;
        public const int PageFieldReferenceProperty = 20;
        public const int ObjectReferenceProperty = 21;
        public const int ObjectReferencesProperty = 22;
        public const int PermissionProperty = 23;
        /// <summary>
        /// Code of the trigger case. Its payload is a bare Trigger rather than a named tuple, so
        /// PropertyName has no arm for it and TryFind never returns it.
        /// </summary>
        public const int TriggerProperty = 24;
    }

    /// <summary>
    /// Case code fixed at construction. Equals, GetHashCode and every Is property compare or switch
    /// on it, and each arm then casts to the case class it expects, so the tag must match the
    /// actual subclass.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The one empty value created here. PropertyEmpty always returns this same object, so building
    /// an empty list allocates nothing.
    /// </summary>
    internal static readonly Property _unique_PropertyEmpty = new _PropertyEmpty();

    /// <summary>
    /// Internal, so only classes in this assembly can derive from it. Each nested case passes its
    /// own constant from Tags, and nothing checks the value.
    /// </summary>
    internal Property(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Read-only view of the case code. Its values line up with the constants in Tags.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Returns the shared instance instead of allocating, since the empty case has no payload that
    /// could differ.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Property PropertyEmpty => _unique_PropertyEmpty;

    /// <summary>
    /// True only for tag 0, which the _PropertyEmpty constructor sets.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPropertyEmpty => _tag == 0;

    /// <summary>
    /// Builds a node whose Item1 and Item2 are the two halves of a list. TryFind and
    /// TryBooleanProperty search all of Item1 before Item2, so an entry meant to win a first-match
    /// lookup must sit in Item1 or earlier.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Property NewPropertySequence(ValueTuple<Property, Property, ImmutableArray<Position>> item) => new PropertySequence(item);

    /// <summary>
    /// Tests the tag, so it agrees with a type test against PropertySequence only while the
    /// constructor passes 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPropertySequence => _tag == 1;

    /// <summary>
    /// Wraps only a position array. With no name, this case is never returned by TryFind or the
    /// accessors built on it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Property NewPropertyNull(ImmutableArray<Position> item) => new PropertyNull(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPropertyNull => _tag == 2;

    /// <summary>
    /// Item1 is the name TryFind compares; Item2 is the text TryStringValue returns.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static Property NewStringProperty(ValueTuple<Identifier, string, ImmutableArray<Position>> item) => new StringProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStringProperty => _tag == 3;

    /// <summary>
    /// Item2 is the literal text that TryEnumValue returns unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static Property NewEnumLiteralProperty(ValueTuple<Identifier, string, ImmutableArray<Position>> item) => new EnumLiteralProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumLiteralProperty => _tag == 4;

    /// <summary>
    /// Holds a list of literal strings under one name. None of the typed lookups here read this
    /// case, so callers reach it through TryFind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static Property NewEnumLiteralsProperty(ValueTuple<Identifier, FSharpList<string>, ImmutableArray<Position>> item) => new EnumLiteralsProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumLiteralsProperty => _tag == 5;

    /// <summary>
    /// Item2 is the text TryStringValue returns, the same way it does for a StringProperty. The
    /// optional LabelAttributes in Item3 are kept and compared, but no lookup here reads them.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static Property NewLabelProperty(ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> item) => new LabelProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLabelProperty => _tag == 6;

    /// <summary>
    /// Item2 is the list TryIdentifierList returns. Each slot is an option, so a slot may hold no
    /// identifier.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static Property NewOptionValuesProperty(ValueTuple<Identifier, FSharpList<FSharpOption<Identifier>>, ImmutableArray<Position>> item) => new OptionValuesProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsOptionValuesProperty => _tag == 7;

    /// <summary>
    /// Item2 pairs identifiers with strings. None of the lookups here read it, so callers unwrap it
    /// after TryFind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static Property NewMultiLanguageProperty(ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> item) => new MultiLanguageProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMultiLanguageProperty => _tag == 8;

    /// <summary>
    /// Item2 pairs qualified names. As with the other list payloads, equality compares the list
    /// element by element through the comparer.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static Property NewInterfaceImplementationsProperty(ValueTuple<Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, ImmutableArray<Position>> item) => new InterfaceImplementationsProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInterfaceImplementationsProperty => _tag == 9;

    /// <summary>
    /// Stores an int value. No typed accessor reads it, so callers go through TryFind and test for
    /// this case.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static Property NewIntProperty(ValueTuple<Identifier, int, ImmutableArray<Position>> item) => new IntProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIntProperty => _tag == 10;

    /// <summary>
    /// The case TryBooleanProperty matches. Item2 is the flag it returns.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static Property NewBooleanProperty(ValueTuple<Identifier, bool, ImmutableArray<Position>> item) => new BooleanProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBooleanProperty => _tag == 11;

    /// <summary>
    /// Besides the name and the position array, this payload holds one extra Position in Item3.
    /// Equality and hashing include it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static Property NewExpressionProperty(ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> item) => new ExpressionProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsExpressionProperty => _tag == 12;

    /// <summary>
    /// Has the same payload shape as ExpressionProperty. TryEnumValue returns a value for it only
    /// when the expression is the Identifier case.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    public static Property NewLiteralOrEnumLiteralProperty(ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> item) => new LiteralOrEnumLiteralProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLiteralOrEnumLiteralProperty => _tag == 13;

    /// <summary>
    /// Item2 is the list the TableRelations accessor returns. When there is no such property, the
    /// accessor returns an empty list rather than none.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    public static Property NewTableRelationProperty(ValueTuple<Identifier, FSharpList<TableRelation>, ImmutableArray<Position>> item) => new TableRelationProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTableRelationProperty => _tag == 14;

    /// <summary>
    /// Wraps a ViewExpression. It is only reachable through TryFind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    public static Property NewViewProperty(ValueTuple<Identifier, ViewExpression, ImmutableArray<Position>> item) => new ViewProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsViewProperty => _tag == 15;

    /// <summary>
    /// Item2 is a list of OrderByExpression values, compared element by element in Equals.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    public static Property NewOrderByProperty(ValueTuple<Identifier, FSharpList<OrderByExpression>, ImmutableArray<Position>> item) => new OrderByProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsOrderByProperty => _tag == 16;

    /// <summary>
    /// Item2 is a list of Condition values. It is only reachable through TryFind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    public static Property NewLinkProperty(ValueTuple<Identifier, FSharpList<Condition>, ImmutableArray<Position>> item) => new LinkProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLinkProperty => _tag == 17;

    /// <summary>
    /// Item2 is the value the CalcFormula accessor returns as an option.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    public static Property NewCalcFormulaProperty(ValueTuple<Identifier, CalcFormula, ImmutableArray<Position>> item) => new CalcFormulaProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCalcFormulaProperty => _tag == 18;

    /// <summary>
    /// Item2 is a list of field identifiers, kept apart from the property's own name in Item1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
    public static Property NewFieldListProperty(ValueTuple<Identifier, FSharpList<Identifier>, ImmutableArray<Position>> item) => new FieldListProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldListProperty => _tag == 19;

    /// <summary>
    /// Both the name and the value are Identifier values. Only Item1 counts as the property's name
    /// in lookups.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
    public static Property NewPageFieldReferenceProperty(ValueTuple<Identifier, Identifier, ImmutableArray<Position>> item) => new PageFieldReferenceProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageFieldReferenceProperty => _tag == 20;

    /// <summary>
    /// Wraps one ObjectReference. Its plural sibling below holds a list of them.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
    public static Property NewObjectReferenceProperty(ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>> item) => new ObjectReferenceProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsObjectReferenceProperty => _tag == 21;

    [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
    public static Property NewObjectReferencesProperty(ValueTuple<Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>> item) => new ObjectReferencesProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsObjectReferencesProperty => _tag == 22;

    /// <summary>
    /// Wraps a Permission value. It is only reachable through TryFind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
    public static Property NewPermissionProperty(ValueTuple<Identifier, Permission, ImmutableArray<Position>> item) => new PermissionProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPermissionProperty => _tag == 23;

    /// <summary>
    /// Takes the Trigger directly rather than a named tuple, which is why TryFind never matches
    /// this case by name.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
    public static Property NewTriggerProperty(Trigger item) => new TriggerProperty(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTriggerProperty => _tag == 24;

    /// <summary>
    /// Case class for the empty list. It has no payload, so equality and hashing depend on its tag
    /// alone.
    /// </summary>
    [Serializable]
    internal sealed class _PropertyEmpty : Property
    {
        internal _PropertyEmpty() : base(0) { }
    }

    /// <summary>
    /// Node that joins two sub-lists. Either half may be another node, so a list can be nested to
    /// any depth on either side.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PropertySequence : Property
    {
        /// <summary>
        /// Item1 and Item2 are the two halves; Item3 is the position array stored with the node.
        /// All three take part in equality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Property, Property, ImmutableArray<Position>> item;

        /// <summary>
        /// Internal, so code outside the assembly creates nodes through NewPropertySequence.
        /// </summary>
        internal PropertySequence(ValueTuple<Property, Property, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        /// <summary>
        /// Returns the stored tuple by value, because ValueTuple is a struct. The Property
        /// references inside it still point at the same sub-trees.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Property, Property, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Case with no name and only positions. Because PropertyName yields null for it, it sits in a
    /// list without ever matching a lookup.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PropertyNull : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal PropertyNull(ImmutableArray<Position> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Named text value. TryStringValue reads Item2 when this is the first property found under the
    /// requested name.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StringProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, string, ImmutableArray<Position>> item;

        internal StringProperty(ValueTuple<Identifier, string, ImmutableArray<Position>> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ValueTuple<Identifier, string, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Named enumeration literal. TryEnumValue returns Item2 without parsing it.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class EnumLiteralProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, string, ImmutableArray<Position>> item;

        internal EnumLiteralProperty(ValueTuple<Identifier, string, ImmutableArray<Position>> item) : base(4)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public ValueTuple<Identifier, string, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class EnumLiteralsProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<string>, ImmutableArray<Position>> item;

        internal EnumLiteralsProperty(ValueTuple<Identifier, FSharpList<string>, ImmutableArray<Position>> item) : base(5)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public ValueTuple<Identifier, FSharpList<string>, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Named text with optional attributes. TryStringValue treats it like a StringProperty and
    /// ignores the attributes.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class LabelProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> item;

        internal LabelProperty(ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> item) : base(6)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Named list of optional identifiers, returned whole by TryIdentifierList.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class OptionValuesProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<FSharpOption<Identifier>>, ImmutableArray<Position>> item;

        internal OptionValuesProperty(ValueTuple<Identifier, FSharpList<FSharpOption<Identifier>>, ImmutableArray<Position>> item) : base(7)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public ValueTuple<Identifier, FSharpList<FSharpOption<Identifier>>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class MultiLanguageProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> item;

        internal MultiLanguageProperty(ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> item) : base(8)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class InterfaceImplementationsProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, ImmutableArray<Position>> item;

        internal InterfaceImplementationsProperty(ValueTuple<Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, ImmutableArray<Position>> item) : base(9)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        public ValueTuple<Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class IntProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, int, ImmutableArray<Position>> item;

        internal IntProperty(ValueTuple<Identifier, int, ImmutableArray<Position>> item) : base(10)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public ValueTuple<Identifier, int, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Named flag. TryBooleanProperty compares its name ignoring case, and a stored false comes
    /// back as Some(false). That result is not null, so it ends the search just as true does.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class BooleanProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, bool, ImmutableArray<Position>> item;

        internal BooleanProperty(ValueTuple<Identifier, bool, ImmutableArray<Position>> item) : base(11)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        public ValueTuple<Identifier, bool, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ExpressionProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> item;

        internal ExpressionProperty(ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> item) : base(12)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        public ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Named expression that TryEnumValue may read. This holds only when Item2 is the Identifier
    /// case, whose identifier's Name becomes the result.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class LiteralOrEnumLiteralProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> item;

        internal LiteralOrEnumLiteralProperty(ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> item) : base(13)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        public ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Named list of table relation branches, read by the TableRelations accessor.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TableRelationProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<TableRelation>, ImmutableArray<Position>> item;

        internal TableRelationProperty(ValueTuple<Identifier, FSharpList<TableRelation>, ImmutableArray<Position>> item) : base(14)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        public ValueTuple<Identifier, FSharpList<TableRelation>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ViewProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, ViewExpression, ImmutableArray<Position>> item;

        internal ViewProperty(ValueTuple<Identifier, ViewExpression, ImmutableArray<Position>> item) : base(15)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        public ValueTuple<Identifier, ViewExpression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class OrderByProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<OrderByExpression>, ImmutableArray<Position>> item;

        internal OrderByProperty(ValueTuple<Identifier, FSharpList<OrderByExpression>, ImmutableArray<Position>> item) : base(16)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        public ValueTuple<Identifier, FSharpList<OrderByExpression>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class LinkProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<Condition>, ImmutableArray<Position>> item;

        internal LinkProperty(ValueTuple<Identifier, FSharpList<Condition>, ImmutableArray<Position>> item) : base(17)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        public ValueTuple<Identifier, FSharpList<Condition>, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Named CalcFormula, read by the CalcFormula accessor.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class CalcFormulaProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, CalcFormula, ImmutableArray<Position>> item;

        internal CalcFormulaProperty(ValueTuple<Identifier, CalcFormula, ImmutableArray<Position>> item) : base(18)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        public ValueTuple<Identifier, CalcFormula, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldListProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<Identifier>, ImmutableArray<Position>> item;

        internal FieldListProperty(ValueTuple<Identifier, FSharpList<Identifier>, ImmutableArray<Position>> item) : base(19)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        public ValueTuple<Identifier, FSharpList<Identifier>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageFieldReferenceProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Identifier, ImmutableArray<Position>> item;

        internal PageFieldReferenceProperty(ValueTuple<Identifier, Identifier, ImmutableArray<Position>> item) : base(20)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        public ValueTuple<Identifier, Identifier, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ObjectReferenceProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>> item;

        internal ObjectReferenceProperty(ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>> item) : base(21)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        public ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ObjectReferencesProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>> item;

        internal ObjectReferencesProperty(ValueTuple<Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>> item) : base(22)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        public ValueTuple<Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PermissionProperty : Property
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Permission, ImmutableArray<Position>> item;

        internal PermissionProperty(ValueTuple<Identifier, Permission, ImmutableArray<Position>> item) : base(23)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        public ValueTuple<Identifier, Permission, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Trigger stored inside the list. It is never matched by name, so it can only be found by
    /// testing cases or tags.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TriggerProperty : Property
    {
        /// <summary>
        /// The trigger itself. Unlike the other payloads, it has no name or position array beside
        /// it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Trigger item;

        internal TriggerProperty(Trigger item) : base(24)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
        public Trigger Item => item;
    }

    /// <summary>
    /// Structural equality keyed on the tag. Values of different cases are never equal. For the
    /// same case, the payload tuples are compared through the given comparer, which also reaches
    /// nested Property values, lists and options.
    /// </summary>
    public bool Equals(Property obj, IEqualityComparer comp)
    {
        // A null argument gives false rather than throwing.
        if (obj is null) return false;
        // Matching tags guarantee that both casts in the chosen arm succeed, because each tag
        // belongs to one case class.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            // Compares both halves and the position array. So Seq(Seq(a, b), c) and Seq(a, Seq(b,
            // c)) hold the same entries in the same order yet compare unequal.
            case 1:
            {
                var a = (PropertySequence)this;
                var b = (PropertySequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Property, Property, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (PropertyNull)this;
                var b = (PropertyNull)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            case 3:
            {
                var a = (StringProperty)this;
                var b = (StringProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 4:
            {
                var a = (EnumLiteralProperty)this;
                var b = (EnumLiteralProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 5:
            {
                var a = (EnumLiteralsProperty)this;
                var b = (EnumLiteralsProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<string>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            // The optional LabelAttributes take part here, so two labels with the same text but
            // different attributes are unequal.
            case 6:
            {
                var a = (LabelProperty)this;
                var b = (LabelProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 7:
            {
                var a = (OptionValuesProperty)this;
                var b = (OptionValuesProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<FSharpOption<Identifier>>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 8:
            {
                var a = (MultiLanguageProperty)this;
                var b = (MultiLanguageProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 9:
            {
                var a = (InterfaceImplementationsProperty)this;
                var b = (InterfaceImplementationsProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 10:
            {
                var a = (IntProperty)this;
                var b = (IntProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, int, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 11:
            {
                var a = (BooleanProperty)this;
                var b = (BooleanProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, bool, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 12:
            {
                var a = (ExpressionProperty)this;
                var b = (ExpressionProperty)obj;
                // Compares the extra single Position in Item3 as well as the name, expression and
                // array.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 13:
            {
                var a = (LiteralOrEnumLiteralProperty)this;
                var b = (LiteralOrEnumLiteralProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 14:
            {
                var a = (TableRelationProperty)this;
                var b = (TableRelationProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<TableRelation>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 15:
            {
                var a = (ViewProperty)this;
                var b = (ViewProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, ViewExpression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 16:
            {
                var a = (OrderByProperty)this;
                var b = (OrderByProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<OrderByExpression>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 17:
            {
                var a = (LinkProperty)this;
                var b = (LinkProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<Condition>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 18:
            {
                var a = (CalcFormulaProperty)this;
                var b = (CalcFormulaProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, CalcFormula, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 19:
            {
                var a = (FieldListProperty)this;
                var b = (FieldListProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<Identifier>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 20:
            {
                var a = (PageFieldReferenceProperty)this;
                var b = (PageFieldReferenceProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Identifier, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 21:
            {
                var a = (ObjectReferenceProperty)this;
                var b = (ObjectReferenceProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 22:
            {
                var a = (ObjectReferencesProperty)this;
                var b = (ObjectReferencesProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 23:
            {
                var a = (PermissionProperty)this;
                var b = (PermissionProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Permission, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            // Compares only the two Trigger values through the comparer, since this case has no
            // name or positions.
            case 24:
            {
                var a = (TriggerProperty)this;
                var b = (TriggerProperty)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Trigger>(comp, a.item, b.item);
            }
            // Reached by any tag without an arm. Among the Tags constants that is only
            // PropertyEmpty, so any two empty values are equal.
            default:
                return true;
        }
    }

    /// <summary>
    /// The IEquatable entry point. It uses the generic equality comparer, so its answer matches
    /// Equals(object).
    /// </summary>
    public bool Equals(Property obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Anything that is not a Property, including null, is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is Property o && Equals(o, comp);

    /// <summary>
    /// Sealed so that no case class can override it and disagree with the tag-and-payload
    /// comparison above.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is Property o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Mixes the case code into the payload hash, so two cases with equal payloads, such as a
    /// StringProperty and an EnumLiteralProperty with the same tuple, normally hash differently.
    /// Each arm seeds num with its own tag.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (PropertySequence)this;
                num = 1;
                // With num = 1, (num << 6) + (num >> 2) is 64 + 0 = 64, so the result is the fixed
                // constant plus the payload hash plus 64. The additions are not in a checked
                // block, so under default settings an overflow wraps instead of throwing.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Property, Property, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PropertyNull)this;
                num = 2;
                // With num = 2 the mixed term is 128 + 0 = 128, added to the hash of the position
                // array alone.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (StringProperty)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (EnumLiteralProperty)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (EnumLiteralsProperty)this;
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<string>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (LabelProperty)this;
                num = 6;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 7:
            {
                var a = (OptionValuesProperty)this;
                num = 7;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<FSharpOption<Identifier>>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 8:
            {
                var a = (MultiLanguageProperty)this;
                num = 8;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 9:
            {
                var a = (InterfaceImplementationsProperty)this;
                num = 9;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 10:
            {
                var a = (IntProperty)this;
                num = 10;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, int, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 11:
            {
                var a = (BooleanProperty)this;
                num = 11;
                // For tag 11, (11 << 6) + (11 >> 2) is 704 + 2 = 706, which is added to the
                // payload hash and the constant.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, bool, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 12:
            {
                var a = (ExpressionProperty)this;
                num = 12;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 13:
            {
                var a = (LiteralOrEnumLiteralProperty)this;
                num = 13;
                // Has the same payload type as tag 12. Only the mixed term (13 << 6) + (13 >> 2) =
                // 832 + 3 = 835, against 768 + 3 = 771 for tag 12, separates their hashes.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 14:
            {
                var a = (TableRelationProperty)this;
                num = 14;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<TableRelation>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 15:
            {
                var a = (ViewProperty)this;
                num = 15;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, ViewExpression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 16:
            {
                var a = (OrderByProperty)this;
                num = 16;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<OrderByExpression>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 17:
            {
                var a = (LinkProperty)this;
                num = 17;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<Condition>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 18:
            {
                var a = (CalcFormulaProperty)this;
                num = 18;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, CalcFormula, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 19:
            {
                var a = (FieldListProperty)this;
                num = 19;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<Identifier>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 20:
            {
                var a = (PageFieldReferenceProperty)this;
                num = 20;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Identifier, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 21:
            {
                var a = (ObjectReferenceProperty)this;
                num = 21;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 22:
            {
                var a = (ObjectReferencesProperty)this;
                num = 22;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 23:
            {
                var a = (PermissionProperty)this;
                num = 23;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Permission, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 24:
            {
                var a = (TriggerProperty)this;
                num = 24;
                // For tag 24 the mixed term is 1536 + 6 = 1542, applied to the hash of the
                // Trigger.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Trigger>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Among the known tags, only the empty case ends up here. It hashes to its tag, 0,
                // which fits with Equals treating every empty value as equal.
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same comparer as Equals(object), so values that are equal also hash the same.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Builds the text shown by DebuggerDisplay with F# structured printf formatting. It prints
        // the same tree as ToString, but with its own width and precision flags.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Property, string>>(new PrintfFormat<FSharpFunc<Property, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Renders the whole tree, including every nested sub-list and payload, through F# %A
        // formatting, so the cost grows with the size of the list.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Property, string>>(new PrintfFormat<FSharpFunc<Property, string>, Unit, string, string, Property>("%+A")).Invoke(this);
    }

    /// <summary>The name of a single property; none for the empty, sequence and null cases.</summary>
    internal global::Vallavan.Syntax.Identifier PropertyName => this switch
    {
        StringProperty p => p.item.Item1,
        EnumLiteralProperty p => p.item.Item1,
        EnumLiteralsProperty p => p.item.Item1,
        LabelProperty p => p.item.Item1,
        OptionValuesProperty p => p.item.Item1,
        MultiLanguageProperty p => p.item.Item1,
        InterfaceImplementationsProperty p => p.item.Item1,
        IntProperty p => p.item.Item1,
        BooleanProperty p => p.item.Item1,
        ExpressionProperty p => p.item.Item1,
        LiteralOrEnumLiteralProperty p => p.item.Item1,
        TableRelationProperty p => p.item.Item1,
        ViewProperty p => p.item.Item1,
        OrderByProperty p => p.item.Item1,
        LinkProperty p => p.item.Item1,
        CalcFormulaProperty p => p.item.Item1,
        FieldListProperty p => p.item.Item1,
        PageFieldReferenceProperty p => p.item.Item1,
        ObjectReferenceProperty p => p.item.Item1,
        ObjectReferencesProperty p => p.item.Item1,
        PermissionProperty p => p.item.Item1,
        _ => null,
    };

    /// <summary>
    /// The first property of this sequence with the given name (names compare without regard to
    /// case); triggers are not properties here.
    /// </summary>
    public FSharpOption<Property> TryFind(string name)
    {
        // An explicit stack lets the walk handle long or deeply nested chains of sequence nodes
        // without one call frame per level.
        var pending = new Stack<Property>();
        // Starting from this node means a single non-sequence property is also checked against the
        // name.
        pending.Push(this);
        // The loop ends early on the first match, or once every node has been visited without one.
        while (pending.Count > 0)
        {
            var p = pending.Pop();
            if (p is PropertySequence s)
            {
                // Item2 is pushed before Item1 so that Item1 is popped first. The walk is
                // therefore left to right: for Seq(Seq(a, b), c) the order is a, b, c.
                pending.Push(s.item.Item2);
                pending.Push(s.item.Item1);
                // A sequence node has no name, so after queueing its halves the loop moves on
                // without testing it.
                continue;
            }
            // Null for the empty, null, sequence and trigger cases, so the check below skips them.
            var id = p.PropertyName;
            // Ordinal comparison that ignores case, so "caption" finds a property named "Caption".
            if (id != null && string.Equals(id.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                // Returns on the first match, so any later property with the same name is never
                // seen by this method or the accessors built on it.
                return FSharpOption<Property>.Some(p);
            }
        }
        // Null means none in FSharpOption, which is what the accessors below test for with ?. and
        // == null.
        return null;
    }

    /// <summary>The text of the named string or label property.</summary>
    public FSharpOption<string> TryStringValue(string name)
    {
        // Only the first property with that name is considered. If it is, for example, an
        // IntProperty, the result is none even when a later StringProperty has the same name.
        var found = TryFind(name);
        // found?.Value is null when nothing matched, and null falls through to the discard arm.
        return found?.Value switch
        {
            StringProperty p => FSharpOption<string>.Some(p.item.Item2),
            LabelProperty p => FSharpOption<string>.Some(p.item.Item2),
            _ => null,
        };
    }

    /// <summary>The value of the named enum literal property.</summary>
    public FSharpOption<string> TryEnumValue(string name)
    {
        // Like TryStringValue, this judges only the first property with the name. A match of any
        // other case gives none.
        var found = TryFind(name);
        // A LiteralOrEnumLiteralProperty yields a value only when its expression is the Identifier
        // case, and the result is that identifier's Name. Any other expression gives none.
        return found?.Value switch
        {
            EnumLiteralProperty p => FSharpOption<string>.Some(p.item.Item2),
            LiteralOrEnumLiteralProperty { item.Item2: Expression.Identifier e } => FSharpOption<string>.Some(e.item.Name),
            _ => null,
        };
    }

    /// <summary>The members of the named option values property.</summary>
    public FSharpOption<FSharpList<FSharpOption<global::Vallavan.Syntax.Identifier>>> TryIdentifierList(string name)
    {
        // Looks up the first property with the name without regard to case.
        var found = TryFind(name);
        // Returns the list only when that first match is an OptionValuesProperty. An empty list
        // still comes back as Some of that empty list, not none.
        return found?.Value is OptionValuesProperty p ? FSharpOption<FSharpList<FSharpOption<global::Vallavan.Syntax.Identifier>>>.Some(p.item.Item2) : null;
    }

    /// <summary>The ObsoleteState property, when it is set to a known state.</summary>
    public FSharpValueOption<global::Vallavan.Syntax.ObsoleteState> ObsoleteState
    {
        get
        {
            // Goes through TryEnumValue, so either an EnumLiteralProperty or an identifier-valued
            // LiteralOrEnumLiteralProperty named ObsoleteState, in any letter case, supplies the
            // text.
            var value = TryEnumValue("ObsoleteState");
            // If the property is absent or has another shape, the result is ValueNone. Otherwise
            // the text goes to ObsoleteState.TryParse, and its value option is returned unchanged.
            return value == null ? FSharpValueOption<global::Vallavan.Syntax.ObsoleteState>.ValueNone : global::Vallavan.Syntax.ObsoleteState.TryParse(value.Value);
        }
    }

    /// <summary>The branches of the TableRelation property; empty when there is none.</summary>
    public FSharpList<TableRelation> TableRelations => TryFind("TableRelation")?.Value is TableRelationProperty p ? p.item.Item2 : FSharpList<TableRelation>.Empty;

    /// <summary>The CalcFormula property, if any.</summary>
    public FSharpOption<global::Vallavan.Syntax.CalcFormula> CalcFormula => TryFind("CalcFormula")?.Value is CalcFormulaProperty p ? FSharpOption<global::Vallavan.Syntax.CalcFormula>.Some(p.item.Item2) : null;
}
