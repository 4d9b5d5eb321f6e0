/*
 * Models each preprocessor directive line as one of nine sealed nested cases under an abstract
 * base, where an integer tag set by the base constructor identifies the case and drives every
 * switch in the type. Callers build values only through the static New... factories, test the case
 * through Tag or the Is... flags, and read payloads through Item, Item1 and Item2. Equality and
 * hashing are structural: two directives match only when their tags agree and every payload field
 * matches under the given comparer. The position accessor, the symbol test and the
 * conditional-compilation test at the end of the type all rely on the tag numbering staying as
 * declared.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A compiler directive line: #if and #elif with their condition text, #else, #endif, #define and
/// #undef with their symbol, #region with its text, #endregion, #pragma with its text; each with
/// its span.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class CompilerDirective : IEquatable<CompilerDirective>, IStructuralEquatable
{
    /// <summary>
    /// Each value here must equal the number its case class passes to the base constructor and the
    /// case index in that class's CompilationMapping attributes. The four conditional-compilation
    /// cases sit at 0 through 3 because RelatesToConditionalCompilation tests _tag &lt;=
    /// PreprocessorEndif, so inserting or reordering cases there changes its answer.
    /// HasPreprocessorSymbol likewise depends on #define and #undef staying at 4 and 5.
    /// </summary>
    public static class Tags
    {
        public const int PreprocessorIf = 0;
        public const int PreprocessorElif = 1;
        public const int PreprocessorElse = 2;
        public const int PreprocessorEndif = 3;
        public const int PreprocessorDefine = 4;
        public const int PreprocessorUndef = 5;
        public const int PreprocessorRegion = 6;
        public const int PreprocessorEndregion = 7;
        public const int PreprocessorPragma = 8;
    }

    /// <summary>
    /// Set once by the base constructor and never changed afterwards. Every Is... flag, Equals and
    /// GetHashCode switch on it. It is hidden from debugger variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// Internal, so only code in this assembly can derive new cases. The switches below handle
    /// exactly tags 0 to 8.
    /// </summary>
    internal CompilerDirective(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Returns the case number listed in Tags. For example, a value built by NewPreprocessorDefine
    /// reports 4.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Builds the #if case: item1 is the condition text and item2 the directive's position. Neither
    /// argument is checked, so a null string is stored as given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static CompilerDirective NewPreprocessorIf(string item1, CompilationUnitPosition item2) => new PreprocessorIf(item1, item2);

    /// <summary>
    /// True only when the tag is 0. Like the other Is... flags, it is hidden from debugger windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorIf => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static CompilerDirective NewPreprocessorElif(string item1, CompilationUnitPosition item2) => new PreprocessorElif(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorElif => _tag == 1;

    /// <summary>
    /// #else carries no text, only its position, so this factory takes a single argument.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static CompilerDirective NewPreprocessorElse(CompilationUnitPosition item) => new PreprocessorElse(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorElse => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static CompilerDirective NewPreprocessorEndif(CompilationUnitPosition item) => new PreprocessorEndif(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorEndif => _tag == 3;

    /// <summary>
    /// Builds the nested Define class, which lacks the Preprocessor prefix used by the factory, the
    /// flag and the Tags constant. Type patterns and casts must name Define.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static CompilerDirective NewPreprocessorDefine(PreprocessorSymbol item1, CompilationUnitPosition item2) => new Define(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorDefine => _tag == 4;

    /// <summary>
    /// Builds the nested Undef class; the same naming mismatch as Define applies.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static CompilerDirective NewPreprocessorUndef(PreprocessorSymbol item1, CompilationUnitPosition item2) => new Undef(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorUndef => _tag == 5;

    /// <summary>
    /// item1 is the region text kept after #region; item2 is the position.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static CompilerDirective NewPreprocessorRegion(string item1, CompilationUnitPosition item2) => new PreprocessorRegion(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorRegion => _tag == 6;

    /// <summary>
    /// #endregion keeps only its position, like #else and #endif.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static CompilerDirective NewPreprocessorEndregion(CompilationUnitPosition item) => new PreprocessorEndregion(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorEndregion => _tag == 7;

    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static CompilerDirective NewPreprocessorPragma(string item1, CompilationUnitPosition item2) => new PreprocessorPragma(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPreprocessorPragma => _tag == 8;

    /// <summary>
    /// Case 0. Its fields are readonly and set only in the constructor, so a value never changes
    /// after it is built. Equals and GetHashCode read these fields directly rather than through the
    /// properties.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PreprocessorIf : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item2;

        /// <summary>
        /// The base(0) argument must match Tags.PreprocessorIf. If it did not, Equals and
        /// GetHashCode would cast this object to the wrong nested class by its tag and throw
        /// InvalidCastException.
        /// </summary>
        internal PreprocessorIf(string item1, CompilationUnitPosition item2) : base(0)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        /// <summary>
        /// Marks this as field 0 of case 0, which F# reflection uses to read union fields in index
        /// order. The second number must follow the field's position in the constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public CompilationUnitPosition Item2 => item2;
    }

    /// <summary>
    /// Case 1. Its shape is identical to PreprocessorIf, and only the tag tells the two apart, so
    /// an #if and an #elif with the same text and position are never equal.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PreprocessorElif : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item2;

        internal PreprocessorElif(string item1, CompilationUnitPosition item2) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public CompilationUnitPosition Item2 => item2;
    }

    /// <summary>
    /// Case 2. Its single field is named item rather than item1, and single-field cases expose it
    /// as Item.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PreprocessorElse : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item;

        /// <summary>
        /// The base(2) argument must match Tags.PreprocessorElse.
        /// </summary>
        internal PreprocessorElse(CompilationUnitPosition item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public CompilationUnitPosition Item => item;
    }

    /// <summary>
    /// Case 3. It holds only the position of the #endif line.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PreprocessorEndif : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item;

        internal PreprocessorEndif(CompilationUnitPosition item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public CompilationUnitPosition Item => item;
    }

    /// <summary>
    /// Case 4. It pairs a PreprocessorSymbol with the position; comparisons of the symbol go
    /// through that type's own equality under the supplied comparer.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Define : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PreprocessorSymbol item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item2;

        internal Define(PreprocessorSymbol item1, CompilationUnitPosition item2) : base(4)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public PreprocessorSymbol Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public CompilationUnitPosition Item2 => item2;
    }

    /// <summary>
    /// Case 5. Its payload types match Define, so a #define and an #undef of the same symbol at the
    /// same position differ only by tag.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Undef : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PreprocessorSymbol item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item2;

        internal Undef(PreprocessorSymbol item1, CompilationUnitPosition item2) : base(5)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public PreprocessorSymbol Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        public CompilationUnitPosition Item2 => item2;
    }

    /// <summary>
    /// Case 6. It holds the region text and the position.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PreprocessorRegion : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item2;

        internal PreprocessorRegion(string item1, CompilationUnitPosition item2) : base(6)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        public CompilationUnitPosition Item2 => item2;
    }

    /// <summary>
    /// Case 7. It holds only the position.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PreprocessorEndregion : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item;

        internal PreprocessorEndregion(CompilationUnitPosition item) : base(7)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public CompilationUnitPosition Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PreprocessorPragma : CompilerDirective
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CompilationUnitPosition item2;

        internal PreprocessorPragma(string item1, CompilationUnitPosition item2) : base(8)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
        public CompilationUnitPosition Item2 => item2;
    }

    /// <summary>
    /// Returns false for a null argument or a different tag before any cast, so each cast below
    /// always matches both operands. It then compares payload fields in declaration order with the
    /// caller's comparer, and &amp;&amp; stops at the first mismatch. The default branch runs only
    /// for a tag outside 0..8 and treats equal tags as equal.
    /// </summary>
    public bool Equals(CompilerDirective obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (PreprocessorIf)this;
                var b = (PreprocessorIf)obj;
                // The text is compared before the position; both must match under comp.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2, b.item2);
            }
            case 1:
            {
                var a = (PreprocessorElif)this;
                var b = (PreprocessorElif)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2, b.item2);
            }
            case 2:
            {
                var a = (PreprocessorElse)this;
                var b = (PreprocessorElse)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item, b.item);
            }
            case 3:
            {
                var a = (PreprocessorEndif)this;
                var b = (PreprocessorEndif)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item, b.item);
            }
            case 4:
            {
                var a = (Define)this;
                var b = (Define)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PreprocessorSymbol>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2, b.item2);
            }
            case 5:
            {
                var a = (Undef)this;
                var b = (Undef)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PreprocessorSymbol>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2, b.item2);
            }
            case 6:
            {
                var a = (PreprocessorRegion)this;
                var b = (PreprocessorRegion)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2, b.item2);
            }
            case 7:
            {
                var a = (PreprocessorEndregion)this;
                var b = (PreprocessorEndregion)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item, b.item);
            }
            case 8:
            {
                var a = (PreprocessorPragma)this;
                var b = (PreprocessorPragma)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2, b.item2);
            }
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, the same one the parameterless GetHashCode passes, so
    /// equal values always hash alike.
    /// </summary>
    public bool Equals(CompilerDirective obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Returns false for a null obj or any object that is not a CompilerDirective, because the type
    /// pattern fails.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is CompilerDirective o && Equals(o, comp);

    /// <summary>
    /// Sealed, so no case class can override equality; all cases share the structural rules above.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is CompilerDirective o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the case number, then folds in each field's hash, last field first. Each step
    /// computes num = C + (fieldHash + ((num &lt;&lt; 6) + (num &gt;&gt; 2))), where C is the fixed
    /// negative constant. For #else, num starts at 2, and (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 +
    /// 0, so the result is C + h + 128, where h is the position's hash. Sums can exceed the int
    /// range and wrap in the default unchecked context.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (PreprocessorIf)this;
                num = 0;
                // The position is mixed in before the text, the reverse of field order. Swapping
                // these steps changes every hash value but not equality.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (PreprocessorElif)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PreprocessorElse)this;
                num = 2;
                // A single-field case makes one mixing step after the seed.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (PreprocessorEndif)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (Define)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PreprocessorSymbol>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (Undef)this;
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PreprocessorSymbol>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (PreprocessorRegion)this;
                num = 6;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 7:
            {
                var a = (PreprocessorEndregion)this;
                num = 7;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 8:
            {
                var a = (PreprocessorPragma)this;
                num = 8;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Reached only for a tag outside 0..8; it returns the tag itself as the hash.
                return _tag;
        }
    }

    /// <summary>
    /// Hashes with the same comparer the parameterless Equals uses, keeping dictionary and set
    /// lookups consistent.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Produces the debugger's text by formatting the whole value with F#'s %A structured
        // printer, using the flags and precision given in the format string.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CompilerDirective, string>>(new PrintfFormat<FSharpFunc<CompilerDirective, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the case name and payload through F#'s %A printer. The exact text depends on that
        // printer, so it suits display but not parsing.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CompilerDirective, string>>(new PrintfFormat<FSharpFunc<CompilerDirective, string>, Unit, string, string, CompilerDirective>("%+A")).Invoke(this);
    }

    /// <summary>Where the directive line lies in its compilation unit.</summary>
    public global::Vallavan.Syntax.CompilationUnitPosition CompilationUnitPosition => this switch
    {
        PreprocessorIf d => d.item2,
        PreprocessorElif d => d.item2,
        PreprocessorElse d => d.item,
        PreprocessorEndif d => d.item,
        Define d => d.item2,
        Undef d => d.item2,
        PreprocessorRegion d => d.item2,
        PreprocessorEndregion d => d.item,
        PreprocessorPragma d => d.item2,
        _ => throw new InvalidOperationException(),
    };

    /// <summary>#define and #undef name a preprocessor symbol.</summary>
    public bool HasPreprocessorSymbol => _tag == Tags.PreprocessorDefine || _tag == Tags.PreprocessorUndef;

    /// <summary>#if, #elif, #else and #endif decide which code is compiled.</summary>
    public bool RelatesToConditionalCompilation => _tag <= Tags.PreprocessorEndif;
}
