/*
 * Produces coloring tokens as lazily generated CodeToken sequences, and builds source fragments
 * from positions. The function objects turn a node's positions into tokens. Numeric, date-time and
 * boolean literals each give one token at their first position, and text literals go to
 * TextLiteralTokens with the captured source. The bracket factory builds a KeywordBracketTokens
 * sequence that places the tokens of two folded subexpressions around a keyword and two brackets,
 * and LineTokenSequence splits a text into lines and yields blanks, comment and newline tokens for
 * each line. Each sequence class is a resumable state machine: GenerateNext yields one token per
 * call and stores where to resume in stateCode, Close disposes any inner enumerator still open,
 * and GetFreshEnumerator restarts from the captured inputs.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan;
using Vallavan.Basis;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CodeColoring {
    internal sealed partial class BracketedTokenSequence : GeneratedSequenceBase<CodeToken> {
      public override void Close() {
        Exception exception = default;
        while (true) {
          int num = this.stateCode;
          int num1 = num - 7;
          if (num1 != 0) {
            try {
              switch (num) {
              case 0: {
                this.stateCode = 7;
                this.current = default;
                return;
              }
              case 1: {
                this.stateCode = 7;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.@enum);
                this.stateCode = 7;
                this.current = default;
                return;
              }
              case 2: {
                this.stateCode = 7;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.@enum);
                this.stateCode = 7;
                this.current = default;
                return;
              }
              case 3: {
                this.stateCode = 7;
                this.current = default;
                return;
              }
              case 4: {
                this.stateCode = 7;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.enum0);
                this.stateCode = 7;
                this.current = default;
                return;
              }
              case 5: {
                this.stateCode = 7;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.enum0);
                this.stateCode = 7;
                this.current = default;
                return;
              }
              case 6: {
                this.stateCode = 7;
                this.current = default;
                return;
              }
              default: {
                this.stateCode = 7;
                this.current = default;
                return;
              }
              }
            } catch (Exception exception1) {
              exception = exception1;
            }
          }
          else {
            break;
          }
        }
        if (exception != null) {
          throw exception;
        }
      }

      /// <summary>
      /// True only in the states where an inner enumerator may still be open, so callers know that
      /// Close has something to release.
      /// </summary>
      public override bool CheckClose {
        get {
          switch (this.stateCode) {
          case 0: return false;
          case 1: return true;
          case 2: return true;
          case 3: return false;
          case 4: return true;
          case 5: return true;
          case 6: return false;
          case 7: return false;
          }
          return false;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override CodeToken LastGenerated {
        get {
          return this.current;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override IEnumerator<CodeToken> GetFreshEnumerator() {
        // Starts a new run at state 0 with no enumerators and keeps only the captured token
        // sources and positions, so each enumeration is independent of any other.
        return new BracketedTokenSequence(this.leftTokens, this.rightTokens, this.positions, null, null, 0, null);
      }
    }

    /// <summary>
    /// A stateless function, shared through Instance, that turns a node's path, two folded
    /// subexpression token sources and its positions into a KeywordBracketTokens sequence; the path
    /// is not used.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class BracketedTokensFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal BracketedTokensFactory() {

      }
      public override IEnumerable<CodeToken> Invoke(NodePath path, Folded<Expression, IEnumerable<CodeToken>> leftTokens, Folded<Expression, IEnumerable<CodeToken>> rightTokens, ImmutableArray<Position> positions) {
        // The enumerator slots start null and the state starts at 0, so nothing is read from
        // either token source until the sequence is iterated.
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.KeywordBracketTokens(leftTokens, rightTokens, positions, null, null, 0, null);
      }

      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.BracketedTokensFactory Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BracketedTokensFactory();
    }

    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class KeywordBracketTokens : GeneratedSequenceBase<CodeToken> {
      /// <summary>
      /// Tokens emitted before the keyword; only its Result is read, at the moment enumeration
      /// starts.
      /// </summary>
      public Folded<Expression, IEnumerable<CodeToken>> leftTokens;

      /// <summary>
      /// Tokens emitted between the two brackets; its Result is read only after the opening bracket
      /// has been yielded.
      /// </summary>
      public Folded<Expression, IEnumerable<CodeToken>> rightTokens;

      /// <summary>
      /// Positions of the keyword and the two brackets, read at indexes 0, 1 and 2.
      /// </summary>
      public ImmutableArray<Position> positions;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerator<CodeToken> @enum;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerator<CodeToken> enum0;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int stateCode;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public CodeToken current;

      public KeywordBracketTokens(Folded<Expression, IEnumerable<CodeToken>> leftTokens, Folded<Expression, IEnumerable<CodeToken>> rightTokens, ImmutableArray<Position> positions, IEnumerator<CodeToken> @enum, IEnumerator<CodeToken> enum0, int stateCode, CodeToken current) {
        this.leftTokens = leftTokens;
        this.rightTokens = rightTokens;
        this.positions = positions;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.stateCode = stateCode;
        this.current = current;
      }

      /// <summary>
      /// Each call yields at most one token: it returns 1 with the token in current, or 0 when
      /// done. The next argument is never assigned.
      /// </summary>
      public override int GenerateNext(ref IEnumerable<CodeToken> next) {
        switch (this.stateCode) {
        // With the keyword already yielded, the opening bracket at positions[1] comes next.
        case 3: {
          this.stateCode = 4;
          this.current = CodeToken.NewBracket(this.positions[1]);
          return 1;
        }
        case 4:
        case 5:
        case 6: {
          // advance is false only when the call starts in state 5. State 5 is otherwise held only
          // between creating enum0 and its first MoveNext, and in that case the right side is
          // treated as ended.
          bool advance = this.stateCode != 5;
          if (this.stateCode == 4) {
            this.enum0 = this.rightTokens.Result.GetEnumerator();
            this.stateCode = 5;
          }
          if (advance && this.enum0.MoveNext()) {
            this.stateCode = 6;
            this.current = this.enum0.Current;
            return 1;
          }
          // Once the right tokens run out, the state is 8 while enum0 is disposed, so a throwing
          // Dispose leaves the sequence finished. The state then becomes 7 because the closing
          // bracket is the token now yielded.
          this.stateCode = 8;
          LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.enum0);
          this.enum0 = null;
          this.stateCode = 7;
          this.current = CodeToken.NewBracket(this.positions[2]);
          return 1;
        }
        // The closing bracket has been yielded, so this call moves to the finished state and
        // reports the end.
        case 7: {
          this.stateCode = 8;
          this.current = default;
          return 0;
        }
        case 8: {
          this.current = default;
          return 0;
        }
        // States 0, 1 and 2, and any unknown code, land here to walk the left tokens; from state 0
        // the enumerator is created first.
        default: {
          bool advance = this.stateCode != 1;
          if (this.stateCode != 1 && this.stateCode != 2) {
            this.@enum = this.leftTokens.Result.GetEnumerator();
            this.stateCode = 1;
          }
          if (advance && this.@enum.MoveNext()) {
            this.stateCode = 2;
            this.current = this.@enum.Current;
            return 1;
          }
          // Once the left tokens end, the enumerator is disposed in the same order as on the right
          // side. The keyword at positions[0] is then yielded, and state 3 queues the opening
          // bracket.
          this.stateCode = 8;
          LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.@enum);
          this.@enum = null;
          this.stateCode = 3;
          this.current = CodeToken.NewKeyword(this.positions[0]);
          return 1;
        }
        }
      }

      /// <summary>
      /// Disposes whichever inner enumerator is open and marks the sequence finished. stateCode
      /// becomes 8 before Dispose runs, so the loop ends after one pass even if Dispose throws, and
      /// the caught exception is rethrown afterwards.
      /// </summary>
      public override void Close() {
        Exception exception = default;
        while (this.stateCode != 8) {
          try {
            switch (this.stateCode) {
            case 1:
            case 2: {
              this.stateCode = 8;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.@enum);
              break;
            }
            case 5:
            case 6: {
              this.stateCode = 8;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeToken>>(this.enum0);
              break;
            }
            }
            this.stateCode = 8;
            this.current = default;
          } catch (Exception exception1) {
            exception = exception1;
          }
        }
        if (exception != null) {
          throw exception;
        }
      }

      /// <summary>
      /// True in states 1, 2, 5 and 6, exactly the states where Close has an enumerator to dispose.
      /// </summary>
      public override bool CheckClose {
        get {
          switch (this.stateCode) {
          case 0: return false;
          case 1: return true;
          case 2: return true;
          case 3: return false;
          case 4: return false;
          case 5: return true;
          case 6: return true;
          case 7: return false;
          case 8: return false;
          }
          return false;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override CodeToken LastGenerated {
        get {
          return this.current;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override IEnumerator<CodeToken> GetFreshEnumerator() {
        // A fresh run keeps only the two token sources and the positions and begins again at state
        // 0.
        return new KeywordBracketTokens(this.leftTokens, this.rightTokens, this.positions, null, null, 0, null);
      }
    }

    [global::System.Serializable()]
    internal sealed class NumericLiteralTokens : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal NumericLiteralTokens() {

      }
      public override IEnumerable<CodeToken> Invoke(NodePath path, string literal, ImmutableArray<Position> p) {
        return SeqModule.Singleton<CodeToken>(CodeToken.NewNumericLiteral(p[0]));
      }

      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.NumericLiteralTokens Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.NumericLiteralTokens();
    }

    [global::System.Serializable()]
    internal sealed class SourceTokens : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      public string source;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal SourceTokens(string source) {
        this.source = source;
      }
      public override IEnumerable<CodeToken> Invoke(NodePath path, string literal, ImmutableArray<Position> p) {
        return global::Vallavan.Services.WorkspaceQuery.CodeColoring.TextLiteralTokens(this.source, p[0]);
      }
    }

    [global::System.Serializable()]
    internal sealed class DateTimeLiteralTokens : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DateTimeLiteralTokens() {

      }
      public override IEnumerable<CodeToken> Invoke(NodePath path, string literal, ImmutableArray<Position> p) {
        return SeqModule.Singleton<CodeToken>(CodeToken.NewDateTimeLiteral(p[0]));
      }

      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.DateTimeLiteralTokens Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.DateTimeLiteralTokens();
    }

    [global::System.Serializable()]
    internal sealed class BooleanLiteralTokens : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal BooleanLiteralTokens() {

      }
      public override IEnumerable<CodeToken> Invoke(NodePath path, ImmutableArray<Position> p) {
        return SeqModule.Singleton<CodeToken>(CodeToken.NewBooleanLiteral(p[0]));
      }

      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.BooleanLiteralTokens Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BooleanLiteralTokens();
    }

    /// <summary>
    /// A code fragment.
    /// </summary>
    [global::System.Serializable()]
    [global::Microsoft.FSharp.Core.NoEqualityAttribute()]
    [global::Microsoft.FSharp.Core.NoComparisonAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class Fragment {
      /// <summary>
      /// Holds the whole source string, not only the fragment's text: OfBody and OfExpression both
      /// store the full source together with a range into it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string sourceText;

      /// <summary>
      /// Start and stop indexes into sourceText that bound the fragment.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal StringRange sourceRange;

      /// <summary>
      /// Line number of the fragment's first line, taken from a position's Line value.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int startLine;

      /// <summary>
      /// The source code of the fragment.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string Source {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.sourceText;
        }
      }

      /// <summary>
      /// The range of the fragment.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public StringRange Range {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.sourceRange;
        }
      }

      /// <summary>
      /// The line number of the first line of the fragment in the source.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public int StartLineNo {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get {
          return this.startLine;
        }
      }

      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment))]
      public Fragment(string source, StringRange range, int startLineNo) {
        this.sourceText = source;
        this.sourceRange = range;
        this.startLine = startLineNo;
      }

      /// <summary>
      /// A source fragment corresponding to the given body positions.
      /// 
      /// This builds a source range that goes from the start of the first
      /// line to the end of the last line, capturing the entire "body" of the
      /// annotation.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{ 1, 1 })]
      public static global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment OfBody(string source, ImmutableArray<Position> bodyPositions) {
        // Any count other than two raises an exception whose message includes the count, so the
        // code below always has a begin and an end position.
        int length = bodyPositions.Length;
        if (length != 2) {
          global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string, Microsoft.FSharp.Core.Unit, int>("Expected 2 body positions (begin and end), but found: %d" + "%P()", new object[]{
            length
          }, null));
        }
        else {
        }
        Position position = bodyPositions[0];
        Position position1 = bodyPositions[1];
        // The body starts at the index trimForwardOverNewline returns when scanning from the
        // opening position's stop index. A result of -1 raises an exception that names that index.
        int num = StringTokenization.trimForwardOverNewline(source, position.StopIndex);
        if (num == -1) {
          global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string, Microsoft.FSharp.Core.Unit, int>("Expected trimForwardOverNewline to find something. index = %" + "d%P()", new object[]{
            position.StopIndex
          }, null));
        }
        else {
        }
        // The body ends at the index trimBackToNewline returns when scanning back from the
        // character just before the closing position's start.
        int num1 = StringTokenization.trimBackToNewline(source, position1.StartIndex - 1);
        string source1 = source;
        StringRange range = new StringRange(num, num1);
        string source2 = source1;
        StringRange range1 = range;
        string source3;
        StringRange range2;
        int lineNo;
        if (num != position.StopIndex) {
          StringRange range3 = range1;
          string source4 = source2;
          source3 = source4;
          range2 = range3;
          lineNo = position.Line + 1;
        }
        else {
          StringRange range4 = range1;
          string source5 = source2;
          source3 = source5;
          range2 = range4;
          lineNo = position.Line;
        }
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment(source3, range2, lineNo);
      }

      /// <summary>
      /// A source fragment corresponding to the given expression position.
      /// 
      /// This only builds a source fragment corresponding to the exact range
      /// of the expression.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{ 1, 1 })]
      public static global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment OfExpression(string source, Position epos) {
        // The range is exactly the expression's start and stop indexes with no trimming, and the
        // line is the expression's own line.
        StringRange range = new StringRange(epos.StartIndex, epos.StopIndex);
        StringRange range1 = range;
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment(source, range1, epos.Line);
      }

      public override string ToString() {
        // "%+A" structured formatting prints the record with its field names and values.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment>("%+A")).Invoke(this);
      }
    }

    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LineTokenSequence : GeneratedSequenceBase<CodeToken> {
      /// <summary>
      /// Mutable cell whose contents are added to line ranges to make positions. GetFreshEnumerator
      /// passes on this same cell object.
      /// </summary>
      public FSharpRef<int> offset;

      /// <summary>
      /// The whole text to split; every line range indexes into it.
      /// </summary>
      public string text;

      /// <summary>
      /// Trimmed range of the whole text, computed on the first call. A blank-only line lying
      /// wholly inside it is colored as a comment.
      /// </summary>
      public StringRange commentRange;

      /// <summary>
      /// The line currently being split, kept across calls while its pieces are yielded.
      /// </summary>
      public LineTokenInfo token;

      /// <summary>
      /// Text of the current line, cut from text using the line's range.
      /// </summary>
      public string str;

      /// <summary>
      /// Trimmed range of str, measured relative to str, so index 0 is the line's first character.
      /// </summary>
      public StringRange trimRange;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerator<LineToken> @enum;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int stateCode;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public CodeToken current;

      public LineTokenSequence(FSharpRef<int> offset, string text, StringRange commentRange, LineTokenInfo token, string str, StringRange trimRange, IEnumerator<LineToken> @enum, int stateCode, CodeToken current) {
        this.offset = offset;
        this.text = text;
        this.commentRange = commentRange;
        this.token = token;
        this.str = str;
        this.trimRange = trimRange;
        this.@enum = @enum;
        this.stateCode = stateCode;
        this.current = current;
      }

      /// <summary>
      /// Each call yields one token and returns 1, or returns 0 once the tokenizer is exhausted. A
      /// line with content is yielded over up to three calls, tracked by states 5, 6 and 7.
      /// </summary>
      public override int GenerateNext(ref IEnumerable<CodeToken> next) {
        int resumeState = this.stateCode;
        switch (resumeState) {
        // After the leading blanks, the trimmed content follows as a Comment token covering
        // trimRange.
        case 5: {
          this.stateCode = 6;
          this.current = CodeToken.NewComment(global::Vallavan.Services.WorkspaceQuery.CodeColoring.CreateTokenPosition(this.token, this.offset, this.trimRange.StartIndex, this.trimRange.StopIndex));
          return 1;
        }
        case 6: {
          // Trailing blanks exist only when the trimmed content stops before the end of the line;
          // they run from trimRange.StopIndex to the line's length. Example: if the line "  abc "
          // has trimmed range 2..5, it yields Blanks 0..2, Comment 2..5 and Blanks 5..6.
          if (this.trimRange.StopIndex != this.str.Length) {
            this.stateCode = 7;
            LineTokenInfo lineTokenInfo1 = this.token;
            FSharpRef<int> refs = this.offset;
            int stopIndex = this.trimRange.StopIndex;
            this.current = CodeToken.NewBlanks(global::Vallavan.Services.WorkspaceQuery.CodeColoring.CreateTokenPosition(lineTokenInfo1, refs, stopIndex, this.token.Range.Length), FSharpValueOption<int>.ValueNone);
            return 1;
          }
          // With no trailing blanks, control falls through to read the next line token.
          break;
        }
        case 8: {
          this.current = default;
          return 0;
        }
        }
        // Leaving a finished line clears the per-line fields before the next line token is read.
        if (resumeState == 3 || resumeState == 4 || resumeState == 6 || resumeState == 7) {
          this.trimRange = default;
          this.str = null;
          this.token = default;
        }
        else if (resumeState != 1 && resumeState != 2) {
          // Only the first call reaches this point; it computes the comment range and starts the
          // tokenizer. Resuming from state 2 after a newline only needs to advance.
          this.commentRange = StringTypeExtensionsForStringRange.GetTrimmedRange(this.text);
          this.@enum = StringTokenization.tokenizeLines(this.text).GetEnumerator();
          this.stateCode = 1;
        }
        if (resumeState != 1 && this.@enum.MoveNext()) {
          LineToken line = this.@enum.Current;
          if (line is LineToken.TextToken textToken) {
            this.token = textToken.Item;
            StringRange range2 = this.token.Range;
            int num1 = range2.StartIndex;
            StringRange range10 = this.token.Range;
            this.str = this.text.Substring(num1, range10.Length);
            this.trimRange = StringTypeExtensionsForStringRange.GetTrimmedRange(this.str);
            // A line with non-blank content is split into pieces. When that content starts at
            // index 0 there are no leading blanks, so the Comment is yielded first.
            if (this.trimRange.Length != 0) {
              if (this.trimRange.StartIndex != 0) {
                this.stateCode = 5;
                this.current = CodeToken.NewBlanks(global::Vallavan.Services.WorkspaceQuery.CodeColoring.CreateTokenPosition(this.token, this.offset, 0, this.trimRange.StartIndex), FSharpValueOption<int>.ValueNone);
                return 1;
              }
              else {
                this.stateCode = 6;
                LineTokenInfo lineTokenInfo5 = this.token;
                FSharpRef<int> refs5 = this.offset;
                int startIndex6 = this.trimRange.StartIndex;
                StringRange range7 = this.trimRange;
                this.current = CodeToken.NewComment(global::Vallavan.Services.WorkspaceQuery.CodeColoring.CreateTokenPosition(lineTokenInfo5, refs5, startIndex6, range7.StopIndex));
                return 1;
              }
            }
            else {
              // A blank-only line is a Comment when it lies wholly within the whole text's trimmed
              // range. Blank lines before or after that range become Blanks instead.
              int startIndex = this.commentRange.StartIndex;
              StringRange range4 = this.token.Range;
              if (startIndex <= range4.StartIndex) {
                StringRange range5 = this.token.Range;
                if (range5.StopIndex <= this.commentRange.StopIndex) {
                  this.stateCode = 3;
                  LineTokenInfo lineTokenInfo3 = this.token;
                  FSharpRef<int> refs2 = this.offset;
                  int num2 = 0;
                  StringRange range6 = this.token.Range;
                  this.current = CodeToken.NewComment(global::Vallavan.Services.WorkspaceQuery.CodeColoring.CreateTokenPosition(lineTokenInfo3, refs2, num2, range6.Length));
                  return 1;
                }
              }
              this.stateCode = 4;
              LineTokenInfo lineTokenInfo4 = this.token;
              FSharpRef<int> refs3 = this.offset;
              int num3 = 0;
              StringRange range8 = this.token.Range;
              this.current = CodeToken.NewBlanks(global::Vallavan.Services.WorkspaceQuery.CodeColoring.CreateTokenPosition(lineTokenInfo4, refs3, num3, range8.Length), FSharpValueOption<int>.ValueNone);
              return 1;
            }
          }
          else {
            // Any line token that is not a text token is treated as a newline. Its position uses
            // the line token's number and adds offset to both ends of its range.
            LineToken.NewlineToken newlineToken = (LineToken.NewlineToken)line;
            LineTokenInfo lineTokenInfo = newlineToken.Item;
            this.stateCode = 2;
            int lineNo = lineTokenInfo.LineNo;
            int num4 = 0;
            int num5 = this.offset.contents;
            StringRange range = lineTokenInfo.Range;
            int startIndex1 = num5 + range.StartIndex;
            int num6 = this.offset.contents;
            StringRange range1 = lineTokenInfo.Range;
            this.current = CodeToken.NewNewline(new Position(lineNo, num4, startIndex1, num6 + range1.StopIndex));
            return 1;
          }
        }
        // The tokenizer is disposed once it has no more tokens, and the state stays 8 so that
        // later calls return 0.
        this.stateCode = 8;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<LineToken>>(this.@enum);
        this.@enum = null;
        this.commentRange = default;
        this.stateCode = 8;
        this.current = default;
        return 0;
      }

      /// <summary>
      /// Any state other than 0 and 8 disposes the tokenizer, while state 0 has no enumerator yet.
      /// The state is set to 8 before Dispose, so a throwing Dispose ends the loop and its
      /// exception is rethrown instead of retried.
      /// </summary>
      public override void Close() {
        Exception exception = default;
        while (true) {
          int num = this.stateCode;
          int num5 = num - 8;
          if (num5 != 0) {
            try {
              switch (num) {
              case 0: {
                this.stateCode = 8;
                this.current = default;
                return;
              }
              default: {
                this.stateCode = 8;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<LineToken>>(this.@enum);
                this.stateCode = 8;
                this.current = default;
                return;
              }
              }
            } catch (Exception exception1) {
              exception = exception1;
            }
          }
          else {
            break;
          }
        }
        if (exception != null) {
          throw exception;
        }
      }

      /// <summary>
      /// True for every state from 1 to 7 and for unknown codes, matching the states in which Close
      /// disposes the tokenizer.
      /// </summary>
      public override bool CheckClose {
        get {
          switch (this.stateCode) {
          case 0: return false;
          case 1: return true;
          case 2: return true;
          case 3: return true;
          case 4: return true;
          case 5: return true;
          case 6: return true;
          case 7: return true;
          case 8: return false;
          }
          return true;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override CodeToken LastGenerated {
        get {
          return this.current;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override IEnumerator<CodeToken> GetFreshEnumerator() {
        // A fresh run keeps the offset cell and the text but resets every per-line field and the
        // state to 0, so commentRange is recomputed on the first call.
        FSharpRef<int> refs = this.offset;
        string text = this.text;
        StringRange stringRange1 = default;
        LineTokenInfo lineTokenInfo1 = default;
        StringRange stringRange2 = default;
        return new LineTokenSequence(refs, text, stringRange1, lineTokenInfo1, null, stringRange2, null, 0, null);
      }
    }
  }
}
