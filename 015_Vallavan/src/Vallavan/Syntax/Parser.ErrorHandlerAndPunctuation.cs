/*
 * Defines the parser's error callback and a group of token cases, mostly punctuation and compound
 * assignment operators. ParseErrorHandlers is a function object over a ParseErrorContext; invoking
 * it throws ParserHelper.ParseException carrying that context, so a failed parse ends in an
 * exception instead of a returned value. The token class is a tagged sum type, and every case in
 * this part carries no data beyond an integer tag. Each such case is one shared instance held in a
 * static readonly field, handed out by a static property and tested by an IsX property that
 * compares Tag with the same number. The properties only read fields set up once when the class
 * initializes, so asking for a token never builds a new object.
 */
using System;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

public static partial class Parser
{
    /// <summary>
    /// A function value from ParseErrorContext to any result type a, which makes it usable wherever
    /// the parsing library expects an error callback. It never produces an a: its only behaviour is
    /// to throw, so a is there only to fit the FSharpFunc signature.
    /// </summary>
    [Serializable]
    internal sealed class ParseErrorHandlers<tok, a> : FSharpFunc<ParseErrorContext<tok>, a>
    {
        /// <summary>
        /// Holds no state, so one instance is enough; callers are meant to use the shared Instance
        /// field rather than construct new ones, although the internal constructor would let code
        /// in this assembly do so.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ParseErrorHandlers() : base()
        {
        }

        /// <summary>
        /// Runs when the parser reports an error and hands over the context describing it; control
        /// does not come back to the caller through a return value.
        /// </summary>
        public override a Invoke(ParseErrorContext<tok> ctxt)
        {
            // The whole context is wrapped in the exception, so whatever catches
            // ParseException<tok> can read the error details from it; the exception type is
            // generic over the same token type as the context.
            throw new global::ParserHelper.ParseException<tok>(ctxt);
        }

        /// <summary>
        /// One shared handler per pair of type arguments, created with the class; a handler with no
        /// fields behaves identically in every copy, so sharing it is enough.
        /// </summary>
        internal static readonly ParseErrorHandlers<tok, a> Instance = new();
    }

    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public partial class token : IEquatable<token>, global::System.Collections.IStructuralEquatable, IComparable<token>, IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Case number of this token value; it is fixed in the constructor and is what every IsX
        /// property here compares against, so two token objects with the same _tag stand for the
        /// same case. The class attributes mark it as a sum type and let the debugger show it via
        /// __DebugDisplay without quotes.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Only code in this assembly can create tokens, and each singleton field below passes its
        /// own fixed tag. The DynamicDependency attribute asks trimming tools to keep the public
        /// and non-public fields, properties and nested types of token, so members reached only by
        /// reflection are not removed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
            global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal token(int _tag) =>
            this._tag = _tag;

        /// <summary>
        /// The += token; every read returns the one instance in _unique_T_PLUSEQ, so two reads
        /// compare equal even by reference.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_PLUSEQ
        {
            // CompilationMapping marks this getter as union case 0, the same number its singleton
            // passes to the constructor and IsT_PLUSEQ tests.
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_PLUSEQ;
            }
        }

        /// <summary>
        /// True only for tag 0; for example T_PLUSEQ.IsT_PLUSEQ is true while T_MINUSEQ.IsT_PLUSEQ
        /// is false because that token's tag is 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_PLUSEQ
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 0;
            }
        }

        /// <summary>
        /// The -= token, case 1, backed by the shared _unique_T_MINUSEQ instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_MINUSEQ
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_MINUSEQ;
            }
        }

        /// <summary>
        /// Checks for tag 1; any other case, including the neighbouring += at 0, gives false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_MINUSEQ
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        /// <summary>
        /// The *= token, case 2; the property returns the cached singleton rather than building a
        /// token.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_MULTEQ
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_MULTEQ;
            }
        }

        /// <summary>
        /// True only when Tag is 2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_MULTEQ
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 2;
            }
        }

        /// <summary>
        /// The /= token, case 3, last of the four compound assignment cases that take tags 0 to 3.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_DIVEQ
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_DIVEQ;
            }
        }

        /// <summary>
        /// True only when Tag is 3.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_DIVEQ
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 3;
            }
        }

        /// <summary>
        /// The single colon token, case 4; kept apart from :: at case 5, so the two never share a
        /// tag.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_COLON
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_COLON;
            }
        }

        /// <summary>
        /// Compares with 4, so a :: token (tag 5) reports false here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_COLON
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 4;
            }
        }

        /// <summary>
        /// The double colon token, case 5, read from _unique_T_COLONCOLON.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_COLONCOLON
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_COLONCOLON;
            }
        }

        /// <summary>
        /// True only for tag 5; a single colon returns false even though its text is a prefix of
        /// this one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_COLONCOLON
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 5;
            }
        }

        /// <summary>
        /// The vertical bar token, case 6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_BAR
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_BAR;
            }
        }

        /// <summary>
        /// True only when Tag is 6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_BAR
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 6;
            }
        }

        /// <summary>
        /// The ampersand token, case 7.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_AMPERSAND
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_AMPERSAND;
            }
        }

        /// <summary>
        /// True only when Tag is 7.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_AMPERSAND
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 7;
            }
        }

        /// <summary>
        /// The question mark token, case 8.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_QUESTIONMARK
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_QUESTIONMARK;
            }
        }

        /// <summary>
        /// True only when Tag is 8.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_QUESTIONMARK
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 8;
            }
        }

        /// <summary>
        /// The opening curly brace token, case 9; its closing partner follows at case 10.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_LCURLY
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_LCURLY;
            }
        }

        /// <summary>
        /// True only when Tag is 9.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_LCURLY
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 9;
            }
        }

        /// <summary>
        /// The closing curly brace token, case 10.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_RCURLY
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_RCURLY;
            }
        }

        /// <summary>
        /// True only when Tag is 10.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_RCURLY
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 10;
            }
        }

        /// <summary>
        /// The EQUAL token, case 11; it is a separate case from ASSIGN, whose singleton takes tag
        /// 25, so testing one never matches the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_EQUAL
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_EQUAL;
            }
        }

        /// <summary>
        /// True only for tag 11; a token built with tag 25 returns false here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_EQUAL
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 11;
            }
        }

        /// <summary>
        /// The less-than token, case 12; the less-or-equal token is a different case with tag 27.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_LT
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_LT;
            }
        }

        /// <summary>
        /// True only when Tag is 12.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_LT
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 12;
            }
        }

        /// <summary>
        /// The greater-than token, case 13; greater-or-equal is separate at tag 28.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_GT
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_GT;
            }
        }

        /// <summary>
        /// True only when Tag is 13.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_GT
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 13;
            }
        }

        /// <summary>
        /// The semicolon token, case 14.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_SEMICOLON
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_SEMICOLON;
            }
        }

        /// <summary>
        /// True only when Tag is 14.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_SEMICOLON
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 14;
            }
        }

        /// <summary>
        /// The opening parenthesis token, case 15.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_LPAR
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_LPAR;
            }
        }

        /// <summary>
        /// True only when Tag is 15.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_LPAR
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 15;
            }
        }

        /// <summary>
        /// The closing parenthesis token, case 16.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_RPAR
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_RPAR;
            }
        }

        /// <summary>
        /// True only when Tag is 16.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_RPAR
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 16;
            }
        }

        /// <summary>
        /// The opening square bracket token, case 17; the annotation bracket is a different case
        /// with tag 18, so IsT_LBRACK does not match it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static token T_LBRACK
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _unique_T_LBRACK;
            }
        }

        /// <summary>
        /// Compares with 17 only; a token from _unique_T_ANNOTATION_LBRACK (tag 18) returns false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsT_LBRACK
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return Tag == 17;
            }
        }

        /// <summary>
        /// Backing singletons for every payload-free case, each built once during class
        /// initialization with its case number; the public properties return these fields, so
        /// identity and tag always agree.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_PLUSEQ = new token(0);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_MINUSEQ = new token(1);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_MULTEQ = new token(2);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_DIVEQ = new token(3);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_COLON = new token(4);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_COLONCOLON = new token(5);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_BAR = new token(6);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_AMPERSAND = new token(7);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_QUESTIONMARK = new token(8);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_LCURLY = new token(9);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_RCURLY = new token(10);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_EQUAL = new token(11);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_LT = new token(12);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_GT = new token(13);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_SEMICOLON = new token(14);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_LPAR = new token(15);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_RPAR = new token(16);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_LBRACK = new token(17);
        /// <summary>
        /// Tag 18 belongs to the annotation opening bracket, kept as its own case next to the plain
        /// bracket at 17.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_ANNOTATION_LBRACK = new token(18);
        /// <summary>
        /// Closing square bracket, tag 19, shared by both kinds of opening bracket.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_RBRACK = new token(19);
        /// <summary>
        /// Arithmetic operator singletons take tags 20 to 23, separate from their compound
        /// assignment forms at 0 to 3.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_PLUS = new token(20);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_MINUS = new token(21);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_MULT = new token(22);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_FSLASH = new token(23);
        /// <summary>
        /// Comma, tag 24.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_COMMA = new token(24);
        /// <summary>
        /// ASSIGN, tag 25, distinct from EQUAL at 11.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_ASSIGN = new token(25);
        /// <summary>
        /// Comparison operators not equal, less-or-equal and greater-or-equal take tags 26, 27 and
        /// 28.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_NOTEQUAL = new token(26);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_LE = new token(27);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_GE = new token(28);
        /// <summary>
        /// Dot at tag 29 and double dot at tag 30 are separate cases.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_DOT = new token(29);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_DOTDOT = new token(30);
        /// <summary>
        /// End-of-input token; its tag is 208, not the 31 that would follow the dot-dot case at 30,
        /// so code must not treat these tags as a dense run from 0 when indexing by case number.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly token _unique_T_EOF = new token(208);
    }
}
