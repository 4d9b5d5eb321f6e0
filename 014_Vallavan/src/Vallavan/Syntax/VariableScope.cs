/*
 * Represents where a variable is declared as an F# union of two cases. Local carries no data and
 * is always served as one shared instance. Global carries an optional access modifier. Values are
 * made through Local and NewGlobal and told apart by Tag or by IsLocal and IsGlobal; the modifier
 * is read by casting to Global and taking Item. Equality and hashing check the case tag first and
 * then the payload with F# structural comparison, so two Global values holding equal options are
 * equal. ToString and the debugger view both print the value with F# %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// Where a variable is declared: locally, or in the object with its access modifier.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class VariableScope : IEquatable<VariableScope>, IStructuralEquatable
{
    /// <summary>
    /// Case numbers as stored in _tag. The switches in Equals and GetHashCode branch on these same
    /// values, so they must stay in step with the numbers each case passes to the base constructor.
    /// </summary>
    public static class Tags
    {
        public const int Local = 0;
        public const int Global = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The Local property always returns this single instance.
    /// </summary>
    internal static readonly VariableScope _unique_Local = new _Local();

    internal VariableScope(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static VariableScope Local => _unique_Local;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLocal => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static VariableScope NewGlobal(FSharpOption<VariableAccessModifier> item) => new Global(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsGlobal => _tag == 1;

    [Serializable]
    internal sealed class _Local : VariableScope
    {
        internal _Local() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Global : VariableScope
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<VariableAccessModifier> item;

        internal Global(FSharpOption<VariableAccessModifier> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public FSharpOption<VariableAccessModifier> Item => item;
    }

    public bool Equals(VariableScope obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Different tags mean different cases, so Local never equals a Global.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                // The casts hold because the tags already matched and Global is the case built
                // with tag 1.
                var a = (Global)this;
                var b = (Global)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<VariableAccessModifier>>(comp, a.item, b.item);
            }
            // Local has no payload, so equal tags are enough.
            default:
                return true;
        }
    }

    public bool Equals(VariableScope obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is VariableScope o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is VariableScope o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (Global)this;
                // Seeding num with the tag keeps the cases apart. With num = 1, (1 << 6) + (1 >>
                // 2) is 64, so a Global hashes to -1640531527 + hash(option) + 64, while Local
                // takes the default branch and hashes to 0.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<VariableAccessModifier>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same F# generic comparer as Equals(object), so values that are equal also give
    /// equal hashes.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableScope, string>>(new PrintfFormat<FSharpFunc<VariableScope, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableScope, string>>(new PrintfFormat<FSharpFunc<VariableScope, string>, Unit, string, string, VariableScope>("%+A")).Invoke(this);
    }
}
