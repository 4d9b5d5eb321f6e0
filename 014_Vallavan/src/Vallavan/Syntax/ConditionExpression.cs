/*
 * Models a condition's right-hand side as one of four cases, each a sealed nested class whose
 * payload is set once. CONST wraps an Expression, FILTER wraps a FilterExpression, FIELD holds an
 * identifier plus an optional extra, and DataItemField holds two identifiers. Values come only
 * from the New* factories, which pick the case and store its tag; Tag and the Is* properties read
 * that tag so callers can branch without type tests. Equals and GetHashCode switch on the tag,
 * cast to the matching case and combine its payload.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The right-hand side of a condition: CONST(value), FILTER(filter), FIELD(field) or
/// FIELD(dataitem.field).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ConditionExpression : IEquatable<ConditionExpression>, IStructuralEquatable
{
    /// <summary>
    /// Case numbers. Each must match the value the case constructor passes to base, the Is* checks,
    /// and the switch cases in Equals and GetHashCode.
    /// </summary>
    public static class Tags
    {
        public const int CONST = 0;
        public const int FILTER = 1;
        public const int FIELD = 2;
        public const int DataItemField = 3;
    }

    /// <summary>
    /// Fixed at construction and never changed. The switches below cast this to the case the tag
    /// names, so the tag must agree with the runtime type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    internal ConditionExpression(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ConditionExpression NewCONST(Expression item) => new CONST(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCONST => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ConditionExpression NewFILTER(FilterExpression item) => new FILTER(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFILTER => _tag == 1;

    /// <summary>
    /// The second argument is an F# option, so a FIELD without the extra part carries None rather
    /// than a sentinel value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ConditionExpression NewFIELD(Identifier item1, FSharpOption<FieldFilterExpressionExtra> item2) => new FIELD(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFIELD => _tag == 2;

    /// <summary>
    /// Both identifiers are required; unlike FIELD, this case has no optional part.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ConditionExpression NewDataItemField(Identifier item1, Identifier item2) => new DataItemField(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDataItemField => _tag == 3;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class CONST : ConditionExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item;

        internal CONST(Expression item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Expression Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FILTER : ConditionExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilterExpression item;

        internal FILTER(FilterExpression item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public FilterExpression Item => item;
    }

    /// <summary>
    /// Equality and hashing treat FIELD and DataItemField as different even when their identifiers
    /// match, because their tags differ.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FIELD : ConditionExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<FieldFilterExpressionExtra> item2;

        internal FIELD(Identifier item1, FSharpOption<FieldFilterExpressionExtra> item2) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public FSharpOption<FieldFilterExpressionExtra> Item2 => item2;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class DataItemField : ConditionExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item2;

        internal DataItemField(Identifier item1, Identifier item2) : base(3)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public Identifier Item2 => item2;
    }

    /// <summary>
    /// Returns false for null or differing tags before any cast, so the casts below run only when
    /// both sides are the same case. FIELD compares item1 then item2, and so does DataItemField,
    /// stopping at the first difference.
    /// </summary>
    public bool Equals(ConditionExpression obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (CONST)this;
                var b = (CONST)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (FILTER)this;
                var b = (FILTER)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FilterExpression>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (FIELD)this;
                var b = (FIELD)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FieldFilterExpressionExtra>>(comp, a.item2, b.item2);
            }
            case 3:
            {
                var a = (DataItemField)this;
                var b = (DataItemField)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item2, b.item2);
            }
            // Reached only for a tag outside 0 to 3. With equal tags and no fields, the values
            // count as equal.
            default:
                return true;
        }
    }

    public bool Equals(ConditionExpression obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ConditionExpression o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ConditionExpression o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds the hash with the tag, then folds in fields from last to first with num = C +
    /// (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). Example for DataItemField: seed 3 gives
    /// (3 &lt;&lt; 6) + (3 &gt;&gt; 2) = 192 + 0 = 192, which is added to the hash of item2 and the
    /// constant. That result is then shifted and added to the hash of item1 in the same way.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (CONST)this;
                // Single-field cases still seed with their tag, so CONST and FILTER payloads with
                // the same hash give different results.
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (FILTER)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FilterExpression>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (FIELD)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FieldFilterExpressionExtra>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (DataItemField)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            // A tag with no case above hashes to the tag itself.
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same comparer as the sealed Equals(object), so equal values hash alike.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Debugger view using %+0.8A structured formatting. DebuggerNonUserCode makes the debugger
    /// step over it.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConditionExpression, string>>(new PrintfFormat<FSharpFunc<ConditionExpression, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints with %+A, the same structured formatting as the debugger view but without its width
    /// and precision flags.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConditionExpression, string>>(new PrintfFormat<FSharpFunc<ConditionExpression, string>, Unit, string, string, ConditionExpression>("%+A")).Invoke(this);
    }
}
