/*
 * Defines the parser's shared result types: a name-and-kind pair for properties, a two-case parse
 * outcome that holds either a parsed compilation unit or an IParseError, and a two-case
 * description of something the parser expected, either a literal token spelling or a kind
 * description. Each two-case type is an abstract base with nested case subclasses. Callers build
 * values through the static New* factories and tell cases apart with the Is* properties, Tag or a
 * type test. Only ExpectedItem defines value equality, hashing and ordering, so lists of expected
 * items can be sorted and deduplicated. Debugger proxy classes show each case's payload instead of
 * its hidden backing field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Vallavan.ALParser.Common
{
    /// <summary>
    /// Immutable pair of a property name and its kind. Both fields are set only by the constructor.
    /// NoEquality and NoComparison mark it as having no structural equality or ordering for F#
    /// callers.
    /// </summary>
    [Serializable]
    [Struct]
    [NoComparison]
    [NoEquality]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct PropertyInfo
    {
        /// <summary>
        /// Backing field for Name. The constructor does not check it, so it may hold null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string nameValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Vallavan.Syntax.PropertyKind kindValue;

        /// <summary>
        /// Record field 0. It returns the stored name unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            [DebuggerNonUserCode]
            get
            {
                return nameValue;
            }
        }

        /// <summary>
        /// Record field 1. It returns the stored kind unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Vallavan.Syntax.PropertyKind Kind
        {
            [DebuggerNonUserCode]
            get
            {
                return kindValue;
            }
        }

        /// <summary>
        /// Stores both values as given, with no validation. A null name or any kind value is
        /// accepted.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PropertyInfo))]
        public PropertyInfo(string name, Vallavan.Syntax.PropertyKind kind)
        {
            {
                this.nameValue = name;
                this.kindValue = kind;
            }
        }

        /// <summary>
        /// Renders the record with FSharp.Core's "%+A" structured formatting. A new format object
        /// is built on every call.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<PropertyInfo, string>, Unit, string, string>("%+A")
            ).Invoke(this);
        }
    }

    /// <summary>The result of a parse.</summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class ParseResult
    {
        /// <summary>
        /// The internal constructor keeps code outside this assembly from adding cases. Values come
        /// from NewSuccess or NewFailure.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult))]
        [DebuggerNonUserCode]
        internal ParseResult()
        { }

        /// <summary>
        /// Case 0. It wraps the unit as given and does not check for null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static ParseResult NewSuccess(Vallavan.Syntax.ParsedCompilationUnit item) =>
            new ParseResult.Success(item);

        /// <summary>
        /// A plain type test, so it is true for any Success instance whatever its payload.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsSuccess
        {
            [DebuggerNonUserCode]
            get => this is ParseResult.Success;
        }

        /// <summary>
        /// Case 1. It wraps the error as given and does not check for null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static ParseResult NewFailure(IParseError item) =>
            new ParseResult.Failure(item);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFailure
        {
            [DebuggerNonUserCode]
            get => this is ParseResult.Failure;
        }

        /// <summary>
        /// Returns 1 only for a Failure and 0 otherwise. This matches the case indices 0 and 1 in
        /// the CompilationMapping attributes on NewSuccess and NewFailure.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get => this is ParseResult.Failure ? 1 : 0;
        }

        /// <summary>
        /// Called through the DebuggerDisplay attribute on this class and on both cases. It uses a
        /// different format string from ToString.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<ParseResult, string>, Unit, string, string>("%+0.8A")
        ).Invoke(this);

        /// <summary>
        /// Uses the same "%+A" formatting as PropertyInfo.ToString, so the output names the case
        /// and shows its payload.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ParseResult, string>, Unit, string, string>("%+A")
            ).Invoke(this);

        /// <summary>
        /// The successful case, which carries the parsed compilation unit. The debugger displays it
        /// through SuccessView.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy((typeof(SuccessView)))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Success : ParseResult
        {
            /// <summary>
            /// Hidden from the debugger; SuccessView exposes it as Item instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Vallavan.Syntax.ParsedCompilationUnit item;

            /// <summary>
            /// Internal, so code outside this assembly must go through NewSuccess.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult))]
            [DebuggerNonUserCode]
            internal Success(Vallavan.Syntax.ParsedCompilationUnit item)
            {
                this.item = item;
            }

            /// <summary>
            /// Returns the unit stored at construction.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Syntax.ParsedCompilationUnit Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>A failed parse.</summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy((typeof(FailureView)))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Failure : ParseResult
        {
            /// <summary>
            /// Hidden from the debugger; FailureView exposes it as Item instead.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly IParseError item;

            /// <summary>
            /// Internal, so code outside this assembly must go through NewFailure.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult))]
            [DebuggerNonUserCode]
            internal Failure(IParseError item)
            {
                this.item = item;
            }

            /// <summary>
            /// Returns the error stored at construction.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public IParseError Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Success that shows Item in place of the raw field. It reads the
        /// internal field of the wrapped object directly.
        /// </summary>
        [SpecialName]
        internal class SuccessView
        {
            /// <summary>
            /// The Success instance being displayed, set once by the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ParseResult.Success _obj;

            /// <summary>
            /// Called by the debugger with the instance it is showing.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult))]
            [DebuggerNonUserCode]
            public SuccessView(ParseResult.Success obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Forwards to the wrapped case's field. A null _obj would throw here.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Syntax.ParsedCompilationUnit Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Failure that shows Item in place of the raw field.
        /// </summary>
        [SpecialName]
        internal class FailureView
        {
            /// <summary>
            /// The Failure instance being displayed, set once by the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ParseResult.Failure _obj;

            /// <summary>
            /// Called by the debugger with the instance it is showing.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult))]
            [DebuggerNonUserCode]
            public FailureView(ParseResult.Failure obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Forwards to the wrapped case's field. A null _obj would throw here.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public IParseError Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
    }

    /// <summary>A single item the parser expected.</summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class ExpectedItem : IEquatable<ExpectedItem>, IStructuralEquatable, IComparable<ExpectedItem>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The internal constructor keeps code outside this assembly from adding cases. Token and
        /// Kind are built through NewToken and NewKind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
          | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExpectedItem))]
        [DebuggerNonUserCode]
        internal ExpectedItem()
        { }

        /// <summary>
        /// Case 0: a literal token spelling. The string is not checked and may be null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static ExpectedItem NewToken(string _spelling) =>
            new ExpectedItem.Token(_spelling);

        /// <summary>
        /// A plain type test on the Token subclass.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsToken
        {
            [DebuggerNonUserCode]
            get => this is ExpectedItem.Token;
        }

        /// <summary>
        /// Case 1: a description of a kind of item. The string is not checked and may be null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static ExpectedItem NewKind(string _description) =>
            new ExpectedItem.Kind(_description);

        /// <summary>
        /// A plain type test on the Kind subclass.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsKind
        {
            [DebuggerNonUserCode]
            get => this is ExpectedItem.Kind;
        }

        /// <summary>
        /// Returns 1 only for a Kind and 0 otherwise. The comparison and equality methods below
        /// compute the same 0 or 1 inline.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get => this is ExpectedItem.Kind ? 1 : 0;
        }

        /// <summary>
        /// Called through the DebuggerDisplay attribute on this class and on both cases.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<ExpectedItem, string>, Unit, string, string>("%+0.8A")
        ).Invoke(this);

        /// <summary>
        /// Renders the case name and its string with "%+A" formatting.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ExpectedItem, string>, Unit, string, string>("%+A")
            ).Invoke(this);

        /// <summary>
        /// Ordering rules: null sorts before any item, every Token sorts before every Kind, and
        /// items of the same case compare their strings with string.CompareOrdinal. For example,
        /// Token "begin" against Kind "identifier" gives 0 - 1 = -1. Token "end" against Token
        /// "begin" is positive because 'e' follows 'b'.
        /// </summary>
        public int CompareTo(ExpectedItem? obj)
        {
            // Delegates to the local function with this as the left operand, so objX is never null
            // on this path.
            return CompareTo(this, obj);
            int CompareTo(ExpectedItem? objX, ExpectedItem? objY)
            {
                // Null handling: a non-null left side against a null right side gives 1, a null
                // left side against a non-null right side gives -1, and two nulls give 0.
                if ((objX != null))
                {
                    if ((objY != null))
                    {
                        // num and num2 are the case tags: 0 for Token, 1 for Kind.
                        int num = (objX is ExpectedItem.Kind ? 1 : 0);
                        int num2 = (objY is ExpectedItem.Kind ? 1 : 0);
                        if ((num == num2))
                        {
                            // Same case: each side's payload (spelling for Token, description for
                            // Kind) is compared ordinally and case-sensitively. CompareOrdinal
                            // orders a null string before a non-null one.
                            return string.CompareOrdinal(((objX is ExpectedItem.Token) ? ((ExpectedItem.Token)objX)._spelling : ((ExpectedItem.Kind)objX)._description), ((objY is ExpectedItem.Token) ? ((ExpectedItem.Token)objY)._spelling : ((ExpectedItem.Kind)objY)._description));
                        }
                        // The cases differ here, so the result is -1 for Token versus Kind and 1
                        // for Kind versus Token.
                        return num - num2;
                    }
                    return 1;
                }
                else
                {
                    if ((objY != null))
                    {
                        return -1;
                    }
                    return 0;
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-null object that is not an ExpectedItem.
        /// A null argument compares as 1 because this is never null.
        /// </summary>
        public int CompareTo(object? obj) =>
            CompareTo((ExpectedItem)obj);

        /// <summary>
        /// The comp argument is not consulted, so the result is the same as
        /// CompareTo(ExpectedItem). The cast throws for a non-null object of another type.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            return CompareTo(this, (ExpectedItem)obj);
            int CompareTo(ExpectedItem? objX, ExpectedItem? objY)
            {
                if ((objX != null))
                {
                    if ((objY != null))
                    {
                        int num = (objX is ExpectedItem.Kind ? 1 : 0);
                        int num2 = (objY is ExpectedItem.Kind ? 1 : 0);
                        if ((num == num2))
                        {
                            return string.CompareOrdinal(((objX is ExpectedItem.Token) ? ((ExpectedItem.Token)objX)._spelling : ((ExpectedItem.Kind)objX)._description), ((objY is ExpectedItem.Token) ? ((ExpectedItem.Token)objY)._spelling : ((ExpectedItem.Kind)objY)._description));
                        }
                        return num - num2;
                    }
                    return 1;
                }
                else
                {
                    if ((objY != null))
                    {
                        return -1;
                    }
                    return 0;
                }
            }
        }

        /// <summary>
        /// The hash is a fixed seed, plus the payload string's hash (0 when the string is null),
        /// plus (tag &lt;&lt; 6) + (tag &gt;&gt; 2). A Token adds 0 for its tag. A Kind adds 64 + 0
        /// = 64, so Token "x" and Kind "x" hash 64 apart. The comp argument does not affect the
        /// result.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return GetHashCode(this, comp);
            int GetHashCode(ExpectedItem? obj, IEqualityComparer comp)
            {
                if ((obj != null))
                {
                    int num = 0;
                    if ((obj is ExpectedItem.Token))
                    {
                        num = 0;
                        return -1640531527 + (((ExpectedItem.Token)obj)._spelling?.GetHashCode() ?? 0) + (num << 6) + (num >> 2);
                    }
                    num = 1;
                    return -1640531527 + (((ExpectedItem.Kind)obj)._description?.GetHashCode() ?? 0) + (num << 6) + (num >> 2);
                }
                return 0;
            }
        }

        /// <summary>
        /// Uses FSharp.Core's generic equality comparer. Because the comparer is not consulted, the
        /// hash depends only on the case and its string.
        /// </summary>
        [SpecialName]
        public sealed override int GetHashCode() =>
            GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Equal only when both items are the same case and their strings are ordinally equal
        /// (string.Equals, case-sensitive). Two nulls count as equal. This agrees with CompareTo
        /// returning 0 and with GetHashCode. The comp argument is not consulted.
        /// </summary>
        public bool Equals(ExpectedItem? obj, IEqualityComparer comp)
        {
            return Equals(this, obj);
            bool Equals(ExpectedItem? objX, ExpectedItem? objY)
            {
                if ((objX != null))
                {
                    if ((objY != null))
                    {
                        // Compares case tags first, so a Token and a Kind with the same text are
                        // never equal.
                        int num = (objX is ExpectedItem.Kind ? 1 : 0);
                        int num2 = (objY is ExpectedItem.Kind ? 1 : 0);
                        if ((num == num2))
                        {
                            return string.Equals(((objX is ExpectedItem.Token) ? ((ExpectedItem.Token)objX)._spelling : ((ExpectedItem.Kind)objX)._description), ((objY is ExpectedItem.Token) ? ((ExpectedItem.Token)objY)._spelling : ((ExpectedItem.Kind)objY)._description));
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    // Reached only when the left side is null, which this call path never
                    // produces.
                    return (objY == null);
                }
            }
        }

        /// <summary>
        /// An object that is not an ExpectedItem becomes null through "as", so the result is false.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp) =>
            this.Equals(obj as ExpectedItem, comp);

        /// <summary>
        /// Same rules as the comparer overload: the same case and an ordinally equal string.
        /// </summary>
        public bool Equals(ExpectedItem? obj)
        {
            return Equals(this, obj);
            bool Equals(ExpectedItem? objX, ExpectedItem? objY)
            {
                if ((objX != null))
                {
                    if ((objY != null))
                    {
                        int num = (objX is ExpectedItem.Kind ? 1 : 0);
                        int num2 = (objY is ExpectedItem.Kind ? 1 : 0);
                        if ((num == num2))
                        {
                            // Picks the spelling or the description on each side by type and
                            // compares them with string.Equals, which handles null strings.
                            return string.Equals(((objX is ExpectedItem.Token) ? ((ExpectedItem.Token)objX)._spelling : ((ExpectedItem.Kind)objX)._description), ((objY is ExpectedItem.Token) ? ((ExpectedItem.Token)objY)._spelling : ((ExpectedItem.Kind)objY)._description));
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    return (objY == null);
                }
            }
        }

        /// <summary>
        /// Routes through the typed overload. A non-ExpectedItem argument becomes null and yields
        /// false.
        /// </summary>
        [SpecialName]
        public sealed override bool Equals(object? obj) =>
            this.Equals(obj as ExpectedItem);

        /// <summary>
        /// Case 0: the parser expected this exact token text. The debugger displays it through
        /// TokenView.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy((typeof(TokenView)))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Token : ExpectedItem
        {
            /// <summary>
            /// Set only in the constructor and read by the equality, hash and comparison code
            /// above.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _spelling;

            /// <summary>
            /// Internal, so code outside this assembly must go through NewToken.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExpectedItem))]
            [DebuggerNonUserCode]
            internal Token(string _spelling)
            {
                this._spelling = _spelling;
            }

            /// <summary>
            /// Exposes the stored spelling under the lowercase name spelling.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string spelling
            {
                [DebuggerNonUserCode]
                get
                {
                    return _spelling;
                }
            }
        }

        /// <summary>
        /// Case 1: the parser expected some item described by text rather than a literal. The
        /// debugger displays it through KindView.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy((typeof(KindView)))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Kind : ExpectedItem
        {
            /// <summary>
            /// Set only in the constructor and read by the equality, hash and comparison code
            /// above.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _description;

            /// <summary>
            /// Internal, so code outside this assembly must go through NewKind.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExpectedItem))]
            [DebuggerNonUserCode]
            internal Kind(string _description)
            {
                this._description = _description;
            }

            /// <summary>
            /// Exposes the stored description under the lowercase name description.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public string description
            {
                [DebuggerNonUserCode]
                get
                {
                    return _description;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Token that shows spelling in place of the hidden field.
        /// </summary>
        [SpecialName]
        internal class TokenView
        {
            /// <summary>
            /// The Token instance being displayed, set once by the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ExpectedItem.Token _obj;

            /// <summary>
            /// Called by the debugger with the instance it is showing.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExpectedItem))]
            [DebuggerNonUserCode]
            public TokenView(ExpectedItem.Token obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Reads the wrapped token's internal field directly.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string spelling
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._spelling;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Kind that shows description in place of the hidden field.
        /// </summary>
        [SpecialName]
        internal class KindView
        {
            /// <summary>
            /// The Kind instance being displayed, set once by the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ExpectedItem.Kind _obj;

            /// <summary>
            /// Called by the debugger with the instance it is showing.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
              | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExpectedItem))]
            [DebuggerNonUserCode]
            public KindView(ExpectedItem.Kind obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Reads the wrapped kind's internal field directly.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public string description
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._description;
                }
            }
        }
    }
}
