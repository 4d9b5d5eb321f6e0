/*
 * Lazy, resumable token-stream transformers used to prepare code for coloring.
 * NamespaceFormatTokens rewrites qualified names according to options.nameFormat.
 * BlankJoiningTokens gathers runs of plain tokens and blanks into a shared buffer and emits them
 * through FlushBufferedToken. LineGroupedTokens cuts a token stream into per-line arrays at
 * Newline tokens. Each of the three sequence classes keeps its position in pc: GenerateNext
 * resumes from that state, sets current and returns 1 to yield, returns 2 to hand a whole sequence
 * back through next, and returns 0 when finished. Close disposes whatever enumerators the current
 * state still holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
    internal sealed partial class NamespaceFormatTokens : GeneratedSequenceBase<CodeColoring.CodeToken>
    {
        /// <summary>
        /// Resumes from pc and produces one token per call. On the first call, nameFormat picks one
        /// of three paths: Inline passes the input through untouched. Full (states 2–5) drops
        /// identifiers whose declaration has a namespace, together with the tag-8 token that
        /// follows them. Namespaced (states 6–16) writes a namespace prefix of identifiers and dots
        /// in front of object references that have no namespace written before them.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<CodeColoring.CodeToken> next)
        {
            // Set only in the call that opens an enumerator, so that the first MoveNext runs even
            // though pc already holds the loop's entry state.
            bool started = false;
            // Most resume states run the cleanup that was postponed by the yield just made, such
            // as resetting the namespace flag or dropping the reference to the yielded token, and
            // then fall through to read on.
            switch (pc)
            {
                // State 1 follows the Inline hand-off and state 17 follows an unmatched format, so
                // in both the sequence is already over and it ends without reading anything.
                case 1:
                case 17:
                    pc = 18;
                    current = null;
                    return 0;
                case 18:
                    current = null;
                    return 0;
                // In Full mode, a yielded tag-8 token or other non-identifier ends any run that an
                // earlier namespaced identifier started, so the next tag-8 token is kept.
                case 4:
                case 5:
                    lastHadANamespace.contents = false;
                    break;
                case 7:
                case 8:
                case 9:
                case 15:
                    token = null;
                    break;
                // The original object-reference token has just been yielded, either on its own or
                // after its prefix. The flag is cleared so that the next object reference is
                // looked up again.
                case 14:
                    lastHadANamespace0.contents = false;
                    qoref = null;
                    token = null;
                    break;
                // A yielded non-identifier in Namespaced mode clears the flag, so the namespace
                // seen before it no longer suppresses a lookup.
                case 16:
                    lastHadANamespace0.contents = false;
                    token = null;
                    break;
                case 2:
                case 3:
                case 6:
                case 10:
                case 11:
                case 12:
                case 13:
                    break;
                default:
                    // First call only: each branch creates a fresh flag and enumerator, so
                    // separate enumerations never share this state.
                    switch (options.nameFormat)
                    {
                        // Returning 2 with next set to tokens splices the input into the caller's
                        // output unchanged. pc 1 makes any later call end at once.
                        case QualifiedNameFormat.Inline:
                            pc = 1;
                            next = tokens;
                            return 2;
                        case QualifiedNameFormat.Namespaced:
                            lastHadANamespace0 = new FSharpRef<bool>(false);
                            enum0 = tokens.GetEnumerator();
                            pc = 6;
                            break;
                        case QualifiedNameFormat.Full:
                            lastHadANamespace = new FSharpRef<bool>(false);
                            @enum = tokens.GetEnumerator();
                            pc = 2;
                            break;
                        default:
                            // pc is set to 17 before the throw, which leaves Close nothing to
                            // dispose.
                            pc = 17;
                            throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Services\\WorkspaceQuery\\CodeColoring.fs", 967, 18);
                    }
                    started = true;
                    break;
            }

            // Full mode. Example: identifier A with a namespace, then a tag-8 token, then
            // identifier B without one, yields only B. A sets the flag, the tag-8 token is skipped
            // and clears it, and B is yielded.
            if (pc <= 5)
            {
                // Re-entering state 2 without having just started skips the loop and finishes.
                if (pc != 2 || started)
                {
                    while (@enum.MoveNext())
                    {
                        CodeColoring.CodeToken item = @enum.Current;
                        if (item.Tag == 1)
                        {
                            Vallavan.Semantics.DeclarationReference declaration = ((CodeColoring.CodeToken.Identifier)item).item3;
                            if (declaration.HasNamespace)
                            {
                                lastHadANamespace.contents = true;
                                continue;
                            }
                            // The flag is not touched here, so a namespaced identifier followed by
                            // this identifier still causes the next tag-8 token to be skipped.
                            pc = 3;
                            current = item;
                            return 1;
                        }
                        if (item.Tag == 8)
                        {
                            if (lastHadANamespace.contents)
                            {
                                lastHadANamespace.contents = false;
                                continue;
                            }
                            pc = 4;
                            current = item;
                            return 1;
                        }
                        pc = 5;
                        current = item;
                        return 1;
                    }
                }
                // pc is set to 18 before Dispose so that Close does not dispose the enumerator a
                // second time if Dispose throws.
                pc = 18;
                LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                @enum = null;
                lastHadANamespace = null;
                current = null;
                return 0;
            }

            // True only in the call that opens enum1. It lets the first MoveNext run in state 10,
            // which is otherwise never resumed.
            bool freshNamespace = false;
            // States 10–13 are inside a namespace expansion and skip reading. Every other state
            // takes the next outer token.
            if (pc < 10 || pc > 13)
            {
                // State 6 seen again without a fresh start means the inner enumerator was being
                // disposed when the last call stopped, so the sequence finishes rather than
                // reading on.
                if ((pc == 6 && !started) || !enum0.MoveNext())
                {
                    pc = 18;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                    enum0 = null;
                    lastHadANamespace0 = null;
                    current = null;
                    return 0;
                }
                token = enum0.Current;
                // Tag-8 tokens pass through unchanged and leave the flag as it is.
                if (token.Tag == 8)
                {
                    pc = 7;
                    current = token;
                    return 1;
                }
                if (token.Tag != 1)
                {
                    pc = 16;
                    current = token;
                    return 1;
                }
                Vallavan.Semantics.DeclarationReference declaration = ((CodeColoring.CodeToken.Identifier)token).item3;
                switch (declaration.Tag)
                {
                    // A data-type reference that carries a namespace (ValueSome) sets the flag, so
                    // an object reference right after it gets no prefix. Without a namespace, the
                    // flag keeps its value.
                    case 16:
                        FSharpValueOption<QualifiedName> dataTypeNamespace = ((Vallavan.Semantics.DeclarationReference.DataTypeDeclarationReference)declaration).Item2;
                        if (dataTypeNamespace.Tag == 1)
                        {
                            lastHadANamespace0.contents = true;
                        }
                        pc = 9;
                        current = token;
                        return 1;
                    case 52:
                        break;
                    // Tag-53 references always set the flag.
                    case 53:
                        lastHadANamespace0.contents = true;
                        pc = 8;
                        current = token;
                        return 1;
                    default:
                        lastHadANamespace0.contents = false;
                        pc = 15;
                        current = token;
                        return 1;
                }
                // Object reference. Its namespace is looked up in the symbol index only when no
                // namespace was just written, so a written namespace is never doubled.
                qoref = ((Vallavan.Semantics.DeclarationReference.ObjectReference)declaration).Item;
                FSharpOption<QualifiedName> objectNamespace = null;
                if (!lastHadANamespace0.contents)
                {
                    int symbol = options.symbolIndex.ContextFreeObjectSymbol(qoref);
                    objectNamespace = options.symbolIndex.TryNamespace(symbol);
                }
                // A null option means the lookup was skipped or found no namespace. The token is
                // then yielded alone.
                if (objectNamespace is null)
                {
                    pc = 14;
                    current = token;
                    return 1;
                }
                // qcount is the number of namespace identifiers emitted so far, counting the one
                // about to be yielded, so it starts at 1.
                qname = objectNamespace.Value;
                qcount = new FSharpRef<int>(1);
                enum1 = ((IEnumerable<Identifier>)qname.Identifiers).GetEnumerator();
                pc = 10;
                freshNamespace = true;
            }

            // The trailing dot has been yielded. Now the original object-reference token follows,
            // and state 14 then clears the flag.
            if (pc == 13)
            {
                qcount = null;
                qname = default(QualifiedName);
                pc = 14;
                current = token;
                return 1;
            }
            // State 11 means a dot was just yielded, so the identifier read with it is emitted
            // next without another MoveNext.
            bool yieldIdentifier = pc == 11;
            if (pc == 12)
            {
                qcount.contents = qcount.contents + 1;
                id = null;
            }
            // Example for namespace A.B and object Foo: A is yielded with qcount 1. The count goes
            // to 2, B is read and a dot is yielded first, then B. The count goes to 3, MoveNext
            // fails, and a dot and then Foo close the run, giving A . B . Foo.
            if (!yieldIdentifier && (pc != 10 || freshNamespace) && enum1.MoveNext())
            {
                id = enum1.Current;
                if (qcount.contents > 1)
                {
                    pc = 11;
                    // Inserted dots have a zero position because they stand for no source text.
                    current = CodeColoring.CodeToken.NewDotOperator(new Position(0, 0, 0, 0));
                    return 1;
                }
                yieldIdentifier = true;
            }
            if (yieldIdentifier)
            {
                Vallavan.Syntax.ObjectType objectType = qoref.Object.Type;
                ImmutableArray<Identifier> identifiers = qname.Identifiers;
                // Each emitted identifier refers to the namespace prefix that ends with it. For
                // A.B, the A token refers to [A] and the B token refers to [A, B].
                Vallavan.Semantics.DeclarationReference namespaceReference = Vallavan.Semantics.DeclarationReference.NewNamespaceReference(objectType, new QualifiedName(identifiers.Slice(0, qcount.contents)));
                pc = 12;
                current = CodeColoring.CodeToken.NewIdentifier(id.Position, id, namespaceReference);
                return 1;
            }
            // pc briefly holds 6 while enum1 is disposed, so that if Dispose throws, Close and
            // later calls still dispose enum0.
            pc = 6;
            LanguagePrimitives.IntrinsicFunctions.Dispose(enum1);
            enum1 = null;
            pc = 13;
            current = CodeColoring.CodeToken.NewDotOperator(new Position(0, 0, 0, 0));
            return 1;
        }

        /// <summary>
        /// Disposes the enumerators held by the current state, innermost first. pc is moved on
        /// before each Dispose, so a throwing Dispose is not retried and the loop goes on with the
        /// remaining work. The last exception is rethrown after the loop, unwrapped from
        /// RuntimeWrappedException.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (pc != 18)
            {
                try
                {
                    switch (pc)
                    {
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            pc = 18;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                            break;
                        // States 10–12 hold both enumerators. In state 13, enum1 has already been
                        // disposed, so only enum0 is left.
                        case 10:
                        case 11:
                        case 12:
                            pc = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum1);
                            pc = 18;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            break;
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            pc = 18;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            break;
                    }
                    // States that hold no enumerator, such as 0, 1 or 17, just end here.
                    pc = 18;
                    current = null;
                }
                catch (Exception ex)
                {
                    error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True exactly in the states 2–16, which hold an open enumerator that Close must dispose.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (pc)
                {
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override CodeColoring.CodeToken LastGenerated => current;

        /// <summary>
        /// Only options and tokens carry over. Every other state starts empty with pc 0, so each
        /// enumeration begins at the mode choice.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator() => new NamespaceFormatTokens(options, tokens, null, null, null, null, default(QualifiedName), null, null, null, null, null, 0, null);
    }

    /// <summary>
    /// Collects plain tokens and the blanks between them into buffer, and emits each finished run
    /// as the single token returned by FlushBufferedToken. Identifiers, newlines, indents and
    /// tabbed blanks end a run or pass through as they are.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class BlankJoiningTokens : GeneratedSequenceBase<CodeColoring.CodeToken>
    {
        /// <summary>
        /// Used only for its source text, which the tab check reads.
        /// </summary>
        public CodeColoring.Fragment fragment;

        public IEnumerable<CodeColoring.CodeToken> tokens;

        /// <summary>
        /// Passed in from outside and reused by GetFreshEnumerator, so every enumeration of this
        /// instance shares the same list.
        /// </summary>
        public List<CodeColoring.CodeToken> buffer;

        /// <summary>
        /// The token that started the run now in buffer. ValueSome means a run is open.
        /// </summary>
        public FSharpRef<FSharpValueOption<CodeColoring.CodeToken>> driving;

        /// <summary>
        /// Holds a token whose yield was postponed by a flush, or the token just yielded, until the
        /// next call resumes.
        /// </summary>
        public CodeColoring.CodeToken token;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<CodeColoring.CodeToken> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int pc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeColoring.CodeToken current;

        public BlankJoiningTokens(CodeColoring.Fragment fragment, IEnumerable<CodeColoring.CodeToken> tokens,
            List<CodeColoring.CodeToken> buffer, FSharpRef<FSharpValueOption<CodeColoring.CodeToken>> driving,
            CodeColoring.CodeToken token, IEnumerator<CodeColoring.CodeToken> @enum, int pc, CodeColoring.CodeToken current)
        {
            this.fragment = fragment;
            this.tokens = tokens;
            this.buffer = buffer;
            this.driving = driving;
            this.token = token;
            this.@enum = @enum;
            this.pc = pc;
            this.current = current;
        }

        /// <summary>
        /// Each call resumes from pc. A token that must wait for a flush is kept in token while the
        /// flush result is yielded, and is emitted in the following call.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<CodeColoring.CodeToken> next)
        {
            bool started = false;
            switch (pc)
            {
                // State 2 follows the flush made before a newline. The newline itself is emitted
                // now.
                case 2:
                    pc = 3;
                    current = token;
                    return 1;
                // State 5 follows the flush made before an identifier or a tag 4 or 21 token,
                // which is emitted now.
                case 5:
                    pc = 6;
                    current = token;
                    return 1;
                case 3:
                case 4:
                case 6:
                case 7:
                    token = null;
                    break;
                // State 8 follows the flush of the previous run. The waiting plain token becomes
                // the driver of the next run and its first buffered item.
                case 8:
                    driving.contents = FSharpValueOption<CodeColoring.CodeToken>.NewValueSome(token);
                    buffer.Add(token);
                    token = null;
                    break;
                case 1:
                case 9:
                case 10:
                    break;
                default:
                    @enum = tokens.GetEnumerator();
                    pc = 1;
                    started = true;
                    break;
            }

            // States 9 and 10 come after the final flush or the end, so they skip reading.
            if (pc < 9)
            {
                if (pc != 1 || started)
                {
                    while (@enum.MoveNext())
                    {
                        token = @enum.Current;
                        switch (token.Tag)
                        {
                            // Identifiers and tags 4 and 21 break a run. Pending buffered tokens
                            // are flushed before them.
                            case 1:
                            case 4:
                            case 21:
                                if (buffer.Count != 0)
                                {
                                    pc = 5;
                                    current = CodeColoring.FlushBufferedToken(buffer, driving, null);
                                    return 1;
                                }
                                pc = 6;
                                current = token;
                                return 1;
                            // Tag-19 tokens are passed straight through without flushing, so an
                            // open run continues after them.
                            case 19:
                                pc = 7;
                                current = token;
                                return 1;
                            case 20:
                                CodeColoring.CodeToken.Blanks blanks = (CodeColoring.CodeToken.Blanks)token;
                                Position span = blanks.item1;
                                FSharpValueOption<int> indent = blanks._indent;
                                // Zero-width blanks carry no text and are dropped.
                                if (span.StartIndex != span.StopIndex)
                                {
                                    // Blanks with an indent value or a tab are emitted as they are
                                    // and not joined, leaving the buffer untouched. Other blanks
                                    // join the buffer.
                                    if (indent.Tag == 1 || CodeColoring.containsTab(fragment.sourceText, token))
                                    {
                                        pc = 4;
                                        current = token;
                                        return 1;
                                    }
                                    buffer.Add(token);
                                }
                                break;
                            // A newline flushes any pending run first, so runs never cross lines.
                            case 22:
                                if (buffer.Count != 0)
                                {
                                    pc = 2;
                                    current = CodeColoring.FlushBufferedToken(buffer, driving, null);
                                    return 1;
                                }
                                pc = 3;
                                current = token;
                                return 1;
                            // Any other token starts a run, or ends the one already open. Example:
                            // X, a plain space, then Y yields one flushed token for the run
                            // started by X, and Y then drives the next run.
                            default:
                                if (driving.contents.Tag == 1)
                                {
                                    pc = 8;
                                    current = CodeColoring.FlushBufferedToken(buffer, driving, null);
                                    return 1;
                                }
                                driving.contents = FSharpValueOption<CodeColoring.CodeToken>.NewValueSome(token);
                                buffer.Add(token);
                                break;
                        }
                        token = null;
                    }
                }
                // At the end of input, a non-empty buffer is flushed once more. State 9 makes the
                // following call finish.
                pc = 10;
                LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                @enum = null;
                if (buffer.Count != 0)
                {
                    pc = 9;
                    current = CodeColoring.FlushBufferedToken(buffer, driving, null);
                    return 1;
                }
            }
            pc = 10;
            current = null;
            return 0;
        }

        /// <summary>
        /// Disposes the input enumerator if the sequence stopped in states 1–8. pc is set first, so
        /// a throwing Dispose is not repeated, and the last exception is rethrown unwrapped.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (pc != 10)
            {
                try
                {
                    switch (pc)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            pc = 10;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                            break;
                    }
                    pc = 10;
                    current = null;
                }
                catch (Exception ex)
                {
                    error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True exactly in states 1–8, where the input enumerator is still open.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (pc)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override CodeColoring.CodeToken LastGenerated => current;

        /// <summary>
        /// The same buffer and driving reference are handed on, so fresh enumerators do not get
        /// their own run state.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator() => new BlankJoiningTokens(fragment, tokens, buffer, driving, null, null, 0, null);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class TokenTagFilter
    {
        /// <summary>
        /// Predicate that holds only for tokens with tag 21.
        /// </summary>
        internal static bool Invoke(CodeColoring.CodeToken t) => t.Tag == 21;
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class AstNodeFilter
    {
        /// <summary>
        /// Predicate that holds for tokens whose IsAstNode is true.
        /// </summary>
        internal static bool Invoke(CodeColoring.CodeToken t) => t.IsAstNode;
    }

    /// <summary>
    /// Splits a token stream into lines at Newline tokens. Each line's tokens, together with the
    /// source index where that line starts, go to TryCompleteLine, and only the lines it returns
    /// are yielded.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class LineGroupedTokens : GeneratedSequenceBase<Tuple<CodeColoring.CodeToken[], int>>
    {
        public CodeColoring.Fragment fragment;

        public bool showComments;

        public IEnumerable<CodeColoring.CodeToken> tokens;

        /// <summary>
        /// The tokens of the line being collected. Newlines are never added.
        /// </summary>
        public FSharpRef<List<CodeColoring.CodeToken>> lineTokens;

        /// <summary>
        /// Source index where the current line begins. It starts at the fragment's range start and
        /// then becomes the StopIndex of each newline.
        /// </summary>
        public FSharpRef<int> startOfLine;

        /// <summary>
        /// Set once any token has been read. It decides whether a last line is attempted after the
        /// input ends.
        /// </summary>
        public FSharpRef<bool> any;

        /// <summary>
        /// Position of the newline that ended the line just yielded, kept across the suspension so
        /// that the next line's start can be computed on resume.
        /// </summary>
        public Vallavan.Syntax.Position lastNewlinePosition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<CodeColoring.CodeToken> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int pc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<CodeColoring.CodeToken[], int> current;

        public LineGroupedTokens(CodeColoring.Fragment fragment, bool showComments,
            IEnumerable<CodeColoring.CodeToken> tokens, FSharpRef<List<CodeColoring.CodeToken>> lineTokens,
            FSharpRef<int> startOfLine, FSharpRef<bool> any, Vallavan.Syntax.Position lastNewlinePosition,
            IEnumerator<CodeColoring.CodeToken> @enum, int pc, Tuple<CodeColoring.CodeToken[], int> current)
        {
            this.fragment = fragment;
            this.showComments = showComments;
            this.tokens = tokens;
            this.lineTokens = lineTokens;
            this.startOfLine = startOfLine;
            this.any = any;
            this.lastNewlinePosition = lastNewlinePosition;
            this.@enum = @enum;
            this.pc = pc;
            this.current = current;
        }

        /// <summary>
        /// Resume state 2 means a line was just yielded, so collection restarts with a new list
        /// that starts after that newline. State 3 means the last line was yielded, and state 4
        /// means the sequence is finished.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<Tuple<CodeColoring.CodeToken[], int>> next)
        {
            bool started = false;
            switch (pc)
            {
                case 4:
                    current = null;
                    return 0;
                case 1:
                case 2:
                case 3:
                    break;
                default:
                    // Fresh per enumeration, so repeated enumerations do not share line state.
                    lineTokens = new FSharpRef<List<CodeColoring.CodeToken>>(new List<CodeColoring.CodeToken>());
                    startOfLine = new FSharpRef<int>(fragment.sourceRange.StartIndex);
                    any = new FSharpRef<bool>(false);
                    @enum = tokens.GetEnumerator();
                    pc = 1;
                    started = true;
                    break;
            }

            if (pc != 3)
            {
                FSharpValueOption<Tuple<CodeColoring.CodeToken[], int>> line;
                if (pc != 1 || started)
                {
                    // Also set in the loop after a newline whose line TryCompleteLine rejected, so
                    // that rejected line is dropped and the next one starts after its newline.
                    bool lineEnded = pc == 2;
                    while (true)
                    {
                        if (lineEnded)
                        {
                            lineTokens.contents = new List<CodeColoring.CodeToken>();
                            startOfLine.contents = lastNewlinePosition.StopIndex;
                            lastNewlinePosition = default(Vallavan.Syntax.Position);
                            lineEnded = false;
                        }
                        if (!@enum.MoveNext())
                        {
                            break;
                        }
                        CodeColoring.CodeToken item = @enum.Current;
                        any.contents = true;
                        // Any token except a newline (tag 22) belongs to the current line.
                        if (item.Tag != 22)
                        {
                            lineTokens.contents.Add(item);
                            continue;
                        }
                        lastNewlinePosition = ((CodeColoring.CodeToken.Newline)item).item;
                        // Example: for a, newline, b, the line [a] is tried with the fragment's
                        // start index, and [b] is tried at the end with the newline's StopIndex.
                        line = CodeColoring.TryCompleteLine(showComments, lineTokens.contents, startOfLine.contents);
                        if (line.Tag != 0)
                        {
                            pc = 2;
                            current = line.Item;
                            return 1;
                        }
                        lineEnded = true;
                    }
                }
                pc = 4;
                LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                @enum = null;
                // Empty input yields no lines at all. Input that ends with a newline still makes
                // one last attempt, with an empty token list.
                if (any.contents)
                {
                    line = CodeColoring.TryCompleteLine(showComments, lineTokens.contents, startOfLine.contents);
                    if (line.Tag != 0)
                    {
                        pc = 3;
                        current = line.Item;
                        return 1;
                    }
                }
            }
            // Dropping the shared references lets finished sequences release their line buffers.
            any = null;
            startOfLine = null;
            lineTokens = null;
            pc = 4;
            current = null;
            return 0;
        }

        /// <summary>
        /// Only states 1 and 2 still hold the input enumerator. State 3 is reached after it has
        /// been disposed.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (pc != 4)
            {
                try
                {
                    switch (pc)
                    {
                        case 1:
                        case 2:
                            pc = 4;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                            break;
                    }
                    pc = 4;
                    current = null;
                }
                catch (Exception ex)
                {
                    error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True exactly while the input enumerator is open, in states 1 and 2.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (pc)
                {
                    case 1:
                    case 2:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override Tuple<CodeColoring.CodeToken[], int> LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<Tuple<CodeColoring.CodeToken[], int>> GetFreshEnumerator() => new LineGroupedTokens(fragment, showComments, tokens, null, null, null, default(Vallavan.Syntax.Position), null, 0, null);
    }

    [Serializable]
    internal sealed partial class CodeLineTokensFactory : OptimizedClosures.FSharpFunc<int, Tuple<CodeColoring.CodeToken[], int>, CodeColoring.CodeLineTokens>
    {
        /// <summary>
        /// A two-argument function from an int and a line tuple to CodeLineTokens. It captures the
        /// fragment, a line offset and the source string.
        /// </summary>
        public CodeColoring.Fragment fragment;

        public int procedureOffsetLineNo;

        public string source;

        [DebuggerNonUserCode]
        internal CodeLineTokensFactory(CodeColoring.Fragment fragment, int procedureOffsetLineNo, string source)
        {
            this.fragment = fragment;
            this.procedureOffsetLineNo = procedureOffsetLineNo;
            this.source = source;
        }
    }
}
