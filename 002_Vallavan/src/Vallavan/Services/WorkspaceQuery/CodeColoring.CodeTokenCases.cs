/*
 * Models each lexical token that code coloring can produce as a closed set of case classes, each
 * numbered by an integer tag, with one factory per case and one Is test per case. Consumers build
 * tokens through the New factories and then read the shared Position, Reference and Kind
 * properties, which dispatch on the concrete case with type patterns. Identifier-like cases carry
 * a declaration reference that drives their color, while punctuation, literal and trivia cases map
 * straight to a fixed CodeKind. Debug display and ToString both go through F# structured printf
 * formatting.
 */
using Microsoft.FSharp.Core;
using Vallavan.Semantics;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        public abstract partial class CodeToken
        {
            /// <summary>
            /// Each Is property compares the stored tag with a fixed number rather than testing the
            /// runtime type, so these numbers must stay in step with the tag that each case
            /// actually carries.
            /// </summary>
            public bool IsTableTrigger => Tag == 5;

            /// <summary>
            /// Unlike the other reference-bearing cases, an object reference holds its declaration
            /// reference as an optional value, and Reference returns it unchanged, so it can be
            /// ValueNone.
            /// </summary>
            public static CodeToken NewObjectReference(Vallavan.Syntax.Position item1, Vallavan.Syntax.ObjectReference item2, FSharpValueOption<int> item3, FSharpValueOption<DeclarationReference> item4) =>
                new ObjectReference(item1, item2, item3, item4);

            public bool IsObjectReference => Tag == 6;

            /// <summary>
            /// Operator, punctuation and literal cases hold only a position, and Kind maps each to
            /// a CodeKind of the same name.
            /// </summary>
            public static CodeToken NewAssignOperator(Vallavan.Syntax.Position item) =>
                new AssignOperator(item);

            public bool IsAssignOperator => Tag == 7;

            public static CodeToken NewDotOperator(Vallavan.Syntax.Position item) =>
                new DotOperator(item);

            public bool IsDotOperator => Tag == 8;

            public static CodeToken NewSymbolOperator(Vallavan.Syntax.Position item) =>
                new SymbolOperator(item);

            public bool IsSymbolOperator => Tag == 9;

            public static CodeToken NewTextOperator(Vallavan.Syntax.Position item) =>
                new TextOperator(item);

            public bool IsTextOperator => Tag == 10;

            public static CodeToken NewSemicolon(Vallavan.Syntax.Position item) =>
                new Semicolon(item);

            public bool IsSemicolon => Tag == 11;

            public static CodeToken NewColon(Vallavan.Syntax.Position item) =>
                new Colon(item);

            public bool IsColon => Tag == 12;

            public static CodeToken NewComma(Vallavan.Syntax.Position item) =>
                new Comma(item);

            public bool IsComma => Tag == 13;

            // round and square
            public static CodeToken NewBracket(Vallavan.Syntax.Position item) =>
                new Bracket(item);

            public bool IsBracket => Tag == 14;

            public static CodeToken NewNumericLiteral(Vallavan.Syntax.Position item) =>
                new NumericLiteral(item);

            public bool IsNumericLiteral => Tag == 15;

            public static CodeToken NewDateTimeLiteral(Vallavan.Syntax.Position item) =>
                new DateTimeLiteral(item);

            public bool IsDateTimeLiteral => Tag == 16;

            public static CodeToken NewBooleanLiteral(Vallavan.Syntax.Position item) =>
                new BooleanLiteral(item);

            public bool IsBooleanLiteral => Tag == 17;

            public static CodeToken NewTextLiteral(Vallavan.Syntax.Position item) =>
                new TextLiteral(item);

            public bool IsTextLiteral => Tag == 18;

            /// <summary>
            /// A continuation line of a text literal stores its indent first and its position
            /// second, which is why Position reads item2 here; Kind colors it as TextLiteral like
            /// the first line.
            /// </summary>
            public static CodeToken NewTextLiteralSubsequentLine(int _indent, Vallavan.Syntax.Position item2) =>
                new TextLiteralSubsequentLine(_indent, item2);

            public bool IsTextLiteralSubsequentLine => Tag == 19;

            // Any punctuation or white space
            public static CodeToken NewBlanks(Vallavan.Syntax.Position item1, FSharpValueOption<int> _indent) =>
                new Blanks(item1, _indent);

            /// <summary>
            /// Blanks, Comment and Newline are the cases that IsAstNode treats as trivia.
            /// </summary>
            public bool IsBlanks => Tag == 20;

            public static CodeToken NewComment(Vallavan.Syntax.Position item) =>
                new Comment(item);

            public bool IsComment => Tag == 21;

            public static CodeToken NewNewline(Vallavan.Syntax.Position item) =>
                new Newline(item);

            public bool IsNewline => Tag == 22;

            /// <summary>
            /// Exposes the stored case number that every Is property above compares against.
            /// </summary>
            public int Tag => _tag;

            /// <summary>
            /// Uses the F# format "%+0.8A", which prints the structured value with a precision
            /// limit, unlike ToString's unbounded "%+A".
            /// </summary>
            internal object __DebugDisplay() =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CodeToken, string>>(
                    new PrintfFormat<FSharpFunc<CodeToken, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

            public override string ToString() =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CodeToken, string>>(
                    new PrintfFormat<FSharpFunc<CodeToken, string>, Unit, string, string, CodeToken>("%+A")).Invoke(this);

            /// <summary>
            /// Each case stores its position in a different field, mostly item or item1. Any case
            /// that is not listed falls to the cast to Keyword, which throws InvalidCastException
            /// if the token is not actually a Keyword.
            /// </summary>
            public Vallavan.Syntax.Position Position => this switch
            {
                Identifier t => t.item1,
                SetCurrentKey t => t.item1,
                TransferFields t => t.item1,
                ClearRecord t => t.item1,
                TableTrigger t => t.item1,
                ObjectReference t => t.item1,
                AssignOperator t => t.item,
                DotOperator t => t.item,
                SymbolOperator t => t.item,
                TextOperator t => t.item,
                Semicolon t => t.item,
                Colon t => t.item,
                Comma t => t.item,
                Bracket t => t.item,
                NumericLiteral t => t.item,
                DateTimeLiteral t => t.item,
                BooleanLiteral t => t.item,
                TextLiteral t => t.item,
                TextLiteralSubsequentLine t => t.item2,
                Blanks t => t.item1,
                Comment t => t.item,
                Newline t => t.item,
                _ => ((Keyword)this).item,
            };

            /// <summary>
            /// True for every case except the three trivia kinds. For example, a Semicolon gives
            /// true and a Comment gives false.
            /// </summary>
            public bool IsAstNode => this is not (Blanks or Comment or Newline);

            /// Non-None if this token has a semantic reference to a declaration.
            public FSharpValueOption<DeclarationReference> Reference => this switch
            {
                Identifier t => FSharpValueOption<DeclarationReference>.NewValueSome(t.item3),
                SetCurrentKey t => FSharpValueOption<DeclarationReference>.NewValueSome(t.item3),
                TransferFields t => FSharpValueOption<DeclarationReference>.NewValueSome(t.item3),
                ClearRecord t => FSharpValueOption<DeclarationReference>.NewValueSome(t.item3),
                TableTrigger t => FSharpValueOption<DeclarationReference>.NewValueSome(t.item3),
                ObjectReference t => t.item4,
                _ => FSharpValueOption<DeclarationReference>.ValueNone,
            };

            /// <summary>
            /// The five identifier-like cases take their color from classify applied to their
            /// declaration reference. ObjectReference always maps to CodeKind.ObjectReference,
            /// whether or not it holds a reference. Both text literal cases share TextLiteral,
            /// Blanks maps to Whitespace, and Newline maps to Default. Any case not listed, such as
            /// Keyword, is colored as Keyword.
            /// </summary>
            public CodeKind Kind => this switch
            {
                Identifier t => classify(t.item3),
                SetCurrentKey t => classify(t.item3),
                TransferFields t => classify(t.item3),
                ClearRecord t => classify(t.item3),
                TableTrigger t => classify(t.item3),
                ObjectReference => CodeKind.ObjectReference,
                AssignOperator => CodeKind.AssignOperator,
                DotOperator => CodeKind.DotOperator,
                SymbolOperator => CodeKind.SymbolOperator,
                TextOperator => CodeKind.TextOperator,
                Semicolon => CodeKind.Semicolon,
                Colon => CodeKind.Colon,
                Comma => CodeKind.Comma,
                Bracket => CodeKind.Bracket,
                NumericLiteral => CodeKind.NumericLiteral,
                DateTimeLiteral => CodeKind.DateTimeLiteral,
                BooleanLiteral => CodeKind.BooleanLiteral,
                TextLiteral or TextLiteralSubsequentLine => CodeKind.TextLiteral,
                Blanks => CodeKind.Whitespace,
                Comment => CodeKind.Comment,
                Newline => CodeKind.Default,
                _ => CodeKind.Keyword,
            };
        }
    }
}
