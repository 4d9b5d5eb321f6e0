/*
 * Represents a span of source text and splits it into lines, alongside a three-valued usage state.
 * SourceCodeFragment stores the whole source string, a StringRange into it and a starting line
 * number. Text slices the range out of the source, and Lines walks the range one newline at a
 * time, hands each line's bounds to the line splitter helper and gathers SourceCodeLine values
 * into an immutable array. UsageExistence has three shared instances, told apart only by an
 * integer tag that drives its equality, hashing and ordering. Fragments compare and hash over all
 * three stored fields, and all three types print through the F# core formatting functions.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using Microsoft.FSharp.Core;

    /// <summary>
    /// A closed set of three states, Used, Unused and Unknown, each held as one shared instance
    /// with a fixed tag (0, 1 and 2). The F# attributes mark it as a sum type whose cases must be
    /// named with the type, and the debugger shows it through __DebugDisplay.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [RequireQualifiedAccessAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [CompilationMappingAttribute(SourceConstructFlags.SumType)]
    public sealed class UsageExistence : System.IEquatable<UsageExistence?>, System.Collections.IStructuralEquatable, System.IComparable<UsageExistence?>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The tag is the only state an instance carries, so equality, hashing and ordering all
        /// reduce to comparing this integer.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// The static properties hand out these instances, so a caller normally never builds a new
        /// one. Because Equals compares tags, an instance made through the internal constructor
        /// with the same tag would still count as equal.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Vallavan.Services.WorkspaceQuery.UsageExistence _unique_Used = new Vallavan.Services.WorkspaceQuery.UsageExistence(0);

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Vallavan.Services.WorkspaceQuery.UsageExistence _unique_Unused = new Vallavan.Services.WorkspaceQuery.UsageExistence(1);

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Vallavan.Services.WorkspaceQuery.UsageExistence _unique_Unknown = new Vallavan.Services.WorkspaceQuery.UsageExistence(2);

        /// <summary>
        /// Stores the tag as given with no range check; only 0, 1 and 2 match a case test.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Services.WorkspaceQuery.UsageExistence))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UsageExistence(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Returns the shared tag-0 instance rather than allocating, so repeated calls yield the
        /// same reference.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Vallavan.Services.WorkspaceQuery.UsageExistence Used
        {
            [CompilationMappingAttribute(SourceConstructFlags.UnionCase, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _unique_Used;
            }
        }

        /// <summary>
        /// Each case test is a plain tag comparison, so exactly one of IsUsed, IsUnused and
        /// IsUnknown is true for tags 0 to 2.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUsed
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _tag == 0;
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Vallavan.Services.WorkspaceQuery.UsageExistence Unused
        {
            [CompilationMappingAttribute(SourceConstructFlags.UnionCase, 1)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _unique_Unused;
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUnused
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _tag == 1;
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Vallavan.Services.WorkspaceQuery.UsageExistence Unknown
        {
            [CompilationMappingAttribute(SourceConstructFlags.UnionCase, 2)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _unique_Unknown;
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUnknown
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _tag == 2;
            }
        }

        /// <summary>
        /// Exposes the raw tag, which gives the ordering Used &lt; Unused &lt; Unknown.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// The debugger display attribute on the type calls this method; it formats the value with
        /// the F# structured format.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Vallavan.Services.WorkspaceQuery.UsageExistence, string>>(new PrintfFormat<FSharpFunc<Vallavan.Services.WorkspaceQuery.UsageExistence, string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses the F# structured format, so the text shows the case name, for example Unused.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Vallavan.Services.WorkspaceQuery.UsageExistence, string>>(new PrintfFormat<FSharpFunc<Vallavan.Services.WorkspaceQuery.UsageExistence, string>, Unit, string, string, Vallavan.Services.WorkspaceQuery.UsageExistence>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Null sorts before any instance and two nulls are equal; otherwise the tags decide, so
        /// Used.CompareTo(Unknown) compares 0 with 2 and gives a negative result.
        /// </summary>
        public int CompareTo(Vallavan.Services.WorkspaceQuery.UsageExistence? obj)
        {
            if (this is null)
            {
                if (obj is null)
                {
                    return 0;
                }
                return -1;
            }
            if (obj is null)
            {
                return 1;
            }
            // Comparer<int>.Default yields only the sign, not the distance between tags.
            return System.Collections.Generic.Comparer<int>.Default.Compare(this._tag, obj._tag);
        }

        public int CompareTo(object? obj)
        {
            return CompareTo((Vallavan.Services.WorkspaceQuery.UsageExistence?)obj);
        }

        /// <summary>
        /// Same ordering as the typed overload, but the tags are compared through the supplied
        /// comparer, so a custom IComparer can change the result.
        /// </summary>
        public int CompareTo(object? obj, System.Collections.IComparer comp)
        {
            Vallavan.Services.WorkspaceQuery.UsageExistence? obj2 = (Vallavan.Services.WorkspaceQuery.UsageExistence?)obj;
            if (this is null)
            {
                if (obj is null)
                {
                    return 0;
                }
                return -1;
            }
            if (obj is null)
            {
                return 1;
            }
            return comp.Compare(this._tag, obj2._tag);
        }

        /// <summary>
        /// The hash is the tag itself, so the three cases hash to 0, 1 and 2 whatever the comparer
        /// passed in.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return ((this is null) ? 0 : _tag);
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Matches the typed Equals except that the supplied comparer decides whether the two tags
        /// are equal.
        /// </summary>
        public bool Equals(Vallavan.Services.WorkspaceQuery.UsageExistence? obj, System.Collections.IEqualityComparer comp)
        {
            Vallavan.Services.WorkspaceQuery.UsageExistence? obj2 = this;
            if (obj2 is null)
            {
                return obj is null;
            }
            if (obj is null)
            {
                return false;
            }
            return comp.Equals(obj2._tag, obj._tag);
        }

        public bool Equals(object? obj, System.Collections.IEqualityComparer comp)
        {
            Vallavan.Services.WorkspaceQuery.UsageExistence? obj2 = this;
            // Any object that is not a UsageExistence, null included, becomes null here and the
            // method returns false.
            Vallavan.Services.WorkspaceQuery.UsageExistence usageExistence = (Vallavan.Services.WorkspaceQuery.UsageExistence)((obj is Vallavan.Services.WorkspaceQuery.UsageExistence) ? obj : null);
            if (usageExistence is not null)
            {
                return obj2.Equals(usageExistence, comp);
            }
            return false;
        }

        public bool Equals(Vallavan.Services.WorkspaceQuery.UsageExistence? obj)
        {
            if (this is null)
            {
                return obj is null;
            }
            if (obj is null)
            {
                return false;
            }
            return System.Collections.Generic.EqualityComparer<int>.Default.Equals(this._tag, obj._tag);
        }

        /// <summary>
        /// Routes through the typed overload so that both Equals forms agree on tag equality.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            Vallavan.Services.WorkspaceQuery.UsageExistence? obj2 = (Vallavan.Services.WorkspaceQuery.UsageExistence?)((obj is UsageExistence) ? obj : null);
            if (obj2 is not null)
            {
                return Equals(obj2);
            }
            return false;
        }
    }

    /// <summary>
    /// A value pair of a start index and the text of one line. NoEquality and NoComparison keep it
    /// out of F# structural equality and comparison, so it carries neither.
    /// </summary>
    [System.SerializableAttribute()]
    [StructAttribute()]
    [NoEqualityAttribute()]
    [NoComparisonAttribute()]
    [CompilationMappingAttribute(SourceConstructFlags.RecordType)]
    public readonly struct SourceCodeLine
    {
        /// <summary>
        /// The constructor takes this index as given; nothing here checks it against the length of
        /// the text.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int startIndex;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string lineText;

        [CompilationMappingAttribute(SourceConstructFlags.Field, 0)]
        public int StartIndex
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this.startIndex;
            }
        }

        [CompilationMappingAttribute(SourceConstructFlags.Field, 1)]
        public string Text
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this.lineText;
            }
        }

        /// <summary>
        /// Copies both values with no validation, so a null text is kept as it is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Services.WorkspaceQuery.SourceCodeLine))]
        public SourceCodeLine(int startIndex, string text)
        {
            this.startIndex = startIndex;
            this.lineText = text;
        }

        /// <summary>
        /// Prints both fields in the F# record format.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Vallavan.Services.WorkspaceQuery.SourceCodeLine, string>>(new PrintfFormat<FSharpFunc<Vallavan.Services.WorkspaceQuery.SourceCodeLine, string>, Unit, string, string, Vallavan.Services.WorkspaceQuery.SourceCodeLine>("%+A")).Invoke(this);
        }
    }

    /// <summary>
    /// A record of a source string, a range inside it and a line number, with structural equality
    /// and ordering over all three fields in that order.
    /// </summary>
    [System.SerializableAttribute()]
    [CompilationMappingAttribute(SourceConstructFlags.RecordType)]
    public sealed class SourceCodeFragment : System.IEquatable<SourceCodeFragment?>, System.Collections.IStructuralEquatable, System.IComparable<SourceCodeFragment?>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The full source text, not just the fragment; Text and Lines index into it through
        /// fragmentRange.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string sourceText;

        /// <summary>
        /// Its StartIndex and StopIndex are used as a half-open span of sourceText, StartIndex
        /// included and StopIndex excluded.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Vallavan.Basis.StringRange fragmentRange;

        /// <summary>
        /// Kept only for equality, hashing, ordering and printing; neither Text nor Lines reads it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int startLineNo;

        [CompilationMappingAttribute(SourceConstructFlags.Field, 0)]
        public string Source
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this.sourceText;
            }
        }

        [CompilationMappingAttribute(SourceConstructFlags.Field, 1)]
        public Vallavan.Basis.StringRange FragmentRange
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this.fragmentRange;
            }
        }

        /// <summary>
        /// Returns the stored value unchanged; no member here works it out from the source.
        /// </summary>
        [CompilationMappingAttribute(SourceConstructFlags.Field, 2)]
        public int FragmentStartLineNo
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this.startLineNo;
            }
        }

        /// <summary>
        /// Stores the three arguments with no checks, so a range that falls outside the source only
        /// fails later when Text or Lines slices it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Services.WorkspaceQuery.SourceCodeFragment))]
        public SourceCodeFragment(string source, Vallavan.Basis.StringRange fragmentRange, int fragmentStartLineNo)
        {
            this.sourceText = source;
            this.fragmentRange = fragmentRange;
            this.startLineNo = fragmentStartLineNo;
        }

        /// <summary>
        /// Prints all three fields in the F# record format.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Vallavan.Services.WorkspaceQuery.SourceCodeFragment, string>>(new PrintfFormat<FSharpFunc<Vallavan.Services.WorkspaceQuery.SourceCodeFragment, string>, Unit, string, string, Vallavan.Services.WorkspaceQuery.SourceCodeFragment>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by source text, then by range, then by start line number, and stops at the
        /// first field that differs. A null instance sorts first.
        /// </summary>
        public int CompareTo(Vallavan.Services.WorkspaceQuery.SourceCodeFragment? obj)
        {
            if (this is null)
            {
                if (obj is null)
                {
                    return 0;
                }
                return -1;
            }
            if (obj is null)
            {
                return 1;
            }
            int num;
            System.Collections.IComparer @default = LanguagePrimitives.GenericComparer;
            // An ordinal comparison, so the order follows character codes and not culture rules;
            // the raw difference is returned, not just its sign.
            num = String.CompareOrdinal(this.sourceText, obj.sourceText);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2;
            Vallavan.Basis.StringRange stringRange = this.fragmentRange;
            Vallavan.Basis.StringRange stringRange2 = obj.fragmentRange;
            // The range is compared with the F# generic comparer obtained above, so its ordering
            // follows StringRange's own structural comparison.
            num2 = stringRange.CompareTo((object)stringRange2, @default);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            int num3 = this.startLineNo;
            int num4 = obj.startLineNo;
            if (num3 > num4)
            {
                return 1;
            }
            if (num3 < num4)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object? obj)
        {
            return CompareTo((Vallavan.Services.WorkspaceQuery.SourceCodeFragment?)obj);
        }

        /// <summary>
        /// Same field order as the typed CompareTo, but the supplied comparer is passed on to the
        /// range comparison; the source text is still compared ordinally.
        /// </summary>
        public int CompareTo(object? obj, System.Collections.IComparer comp)
        {
            Vallavan.Services.WorkspaceQuery.SourceCodeFragment sourceCodeFragment = (Vallavan.Services.WorkspaceQuery.SourceCodeFragment?)obj;
            if (this is null)
            {
                if (obj is null)
                {
                    return 0;
                }
                return -1;
            }
            if (obj is null)
            {
                return 1;
            }
            int num = String.CompareOrdinal(this.sourceText, sourceCodeFragment.sourceText);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2;
            Vallavan.Basis.StringRange stringRange = this.fragmentRange;
            Vallavan.Basis.StringRange stringRange2 = sourceCodeFragment.fragmentRange;
            // Only the range comparison uses comp; the line numbers below are compared directly.
            num2 = stringRange.CompareTo(stringRange2, comp);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            int num3 = this.startLineNo;
            int num4 = sourceCodeFragment.startLineNo;
            if (num3 > num4)
            {
                return 1;
            }
            if (num3 < num4)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Combines the fields in reverse order, line number first and source text last, and each
        /// step adds a fixed seed, the next field's hash and two shifted copies of the running
        /// value.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int result;
            if (this is null)
            {
                result = 0;
            }
            else
            {
                int num = 0;
                // num is still 0 here, so the shift terms add nothing; for startLineNo 5 this
                // gives -1640531527 + 5 = -1640531522, and later steps may overflow and wrap, as
                // unchecked int arithmetic does.
                num = (-1640531527 + this.startLineNo + ((num << 6) + (num >> 2)));
                int rangeSeed = -1640531527;
                Vallavan.Basis.StringRange stringRange = this.fragmentRange;
                // The range hash uses the supplied comparer, so it stays consistent with
                // Equals(obj, comp).
                num = (rangeSeed + stringRange.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                int sourceSeed = -1640531527;
                string text = this.sourceText;
                // A null source adds 0 instead of throwing. The string hash ignores comp, which
                // matches the plain string.Equals used for this field.
                result = (sourceSeed + ((text != null) ? text.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            }
            return result;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// True only when the source strings are equal, the ranges are equal under comp, and comp
        /// finds the start lines equal.
        /// </summary>
        public bool Equals(Vallavan.Services.WorkspaceQuery.SourceCodeFragment? obj, System.Collections.IEqualityComparer comp)
        {
            Vallavan.Services.WorkspaceQuery.SourceCodeFragment sourceCodeFragment = this;
            if (sourceCodeFragment is null)
            {
                return obj is null;
            }
            if (obj is null)
            {
                return false;
            }
            // The && chain stops at the first unequal field, so the range and line number are not
            // checked once the sources differ.
            return string.Equals(sourceCodeFragment.sourceText, obj.sourceText) && sourceCodeFragment.fragmentRange.Equals(obj.fragmentRange, comp) && comp.Equals(sourceCodeFragment.startLineNo, obj.startLineNo);
        }

        public bool Equals(object? obj, System.Collections.IEqualityComparer comp)
        {
            Vallavan.Services.WorkspaceQuery.SourceCodeFragment sourceCodeFragment = this;
            Vallavan.Services.WorkspaceQuery.SourceCodeFragment sourceCodeFragment2 = (Vallavan.Services.WorkspaceQuery.SourceCodeFragment?)((obj is Vallavan.Services.WorkspaceQuery.SourceCodeFragment) ? obj : null);
            if (sourceCodeFragment2 is not null)
            {
                return sourceCodeFragment.Equals(sourceCodeFragment2, comp);
            }
            return false;
        }

        /// <summary>
        /// Returns the characters from StartIndex up to but excluding StopIndex; for a range of 4
        /// to 9 it returns the five characters at indices 4 to 8.
        /// </summary>
        public string Text
        {
            get
            {
                int startIndex = this.fragmentRange.StartIndex;
                int stopIndex = this.fragmentRange.StopIndex;
                // A reversed range returns an empty string instead of letting the slice throw; an
                // equal start and stop also gives an empty string, through the slice.
                if (stopIndex < startIndex)
                {
                    return "";
                }
                // The indices must lie within sourceText, or the range slice throws
                // ArgumentOutOfRangeException.
                return this.sourceText[startIndex..stopIndex];
            }
        }

        /// <summary>
        /// Splits the fragment on '\n' into lines, dropping one '\r' just before each '\n'. The
        /// result always holds at least one entry: an empty range or text with no newline yields a
        /// single line.
        /// </summary>
        public System.Collections.Immutable.ImmutableArray<Vallavan.Services.WorkspaceQuery.SourceCodeLine> Lines
        {
            get
            {
                string text = this.sourceText;
                int num = this.fragmentRange.StartIndex;
                int num2 = this.fragmentRange.StopIndex;
                // A reversed range is treated as empty at StartIndex, so the loop below searches a
                // zero-length span and only the final line is added.
                if (num2 < num)
                {
                    num2 = num;
                }
                // Sets the capacity to the number of newlines in the range plus one, which equals
                // the number of lines added below, because each newline closes one line and one
                // more line follows the last.
                System.Collections.Immutable.ImmutableArray<Vallavan.Services.WorkspaceQuery.SourceCodeLine>.Builder builder = System.Collections.Immutable.ImmutableArray.CreateBuilder<Vallavan.Services.WorkspaceQuery.SourceCodeLine>(text.AsSpan()[num..num2].Count('\n') + 1);
                int num3 = num;
                // Each search covers only from the current line start up to the end of the
                // fragment, so newlines outside the range are never found.
                for (int i = text.IndexOf('\n', num3, num2 - num3); i != -1; i = text.IndexOf('\n', num3, num2 - num3))
                {
                    // The end is moved back past a '\r' only when the line is not empty. For
                    // "ab\r\ncd" over 0 to 6 the newline at index 3 gives a line from 0 to 2, and
                    // the next line starts at 4.
                    Analysis.LineSplitter.AddSourceLine(text, num, builder, num3, (i > num3 && text[i - 1] == '\r') ? (i - 1) : i);
                    num3 = i + 1;
                }
                // Adds the text after the last newline, or the whole fragment when it has none, as
                // the final line; this may be empty when the fragment ends with a newline.
                Analysis.LineSplitter.AddSourceLine(text, num, builder, num3, num2);
                // The builder was sized to the exact line count, and the helper turns it into the
                // returned immutable array.
                return Vallavan.Basis.BlockBuilder.moveOrCopyToImmutable<Vallavan.Services.WorkspaceQuery.SourceCodeLine>(builder);
            }
        }

        /// <summary>
        /// Compares the ranges with their own Equals rather than a supplied comparer, and compares
        /// the line numbers with ==.
        /// </summary>
        public bool Equals(Vallavan.Services.WorkspaceQuery.SourceCodeFragment? obj)
        {
            if (this is null)
            {
                return obj is null;
            }
            if (obj is null)
            {
                return false;
            }
            // Source text equality is an ordinal string comparison, so fragments whose texts
            // differ only in case are unequal.
            return string.Equals(this.sourceText, obj.sourceText) && this.fragmentRange.Equals(obj.fragmentRange) && this.startLineNo == obj.startLineNo;
        }

        /// <summary>
        /// A non-fragment or null argument returns false; otherwise the typed overload compares all
        /// three fields.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            Vallavan.Services.WorkspaceQuery.SourceCodeFragment sourceCodeFragment = (Vallavan.Services.WorkspaceQuery.SourceCodeFragment?)((obj is Vallavan.Services.WorkspaceQuery.SourceCodeFragment) ? obj : null);
            if (sourceCodeFragment is not null)
            {
                return Equals(sourceCodeFragment);
            }
            return false;
        }
    }
}
