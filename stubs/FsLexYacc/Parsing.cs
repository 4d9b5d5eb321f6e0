// Stand-in for the parsing half of the FsLexYacc runtime (FSharp.Text.Parsing: IParseState,
// ParseErrorContext, Accept, Tables with its LR interpreter), which no package registry serves.
// Only what part 015's parser calls. The table encoding is this stand-in's own; 015's table builder
// (ParserRuntime.Startup) writes it:
//   action:  ushort, kind in the top two bits (0 shift to state, 1 reduce by production, 2 error,
//            3 accept), the state or production in the low 14 bits;
//   actionTableRowOffsets: two ushorts per state (high, low) giving the row's offset in
//            actionTableElements; a row is [pair count, default action, (terminal tag, action)*]
//            with the tags ascending;
//   gotos:   sparseGotoTableRowOffsets[nonterminal] gives the offset in gotos of a row
//            [pair count, (state, target state)*] with the states ascending;
//   immediateActions[state]: a production to reduce without reading a token, or 0xFFFF;
//   stateToProdIdxs: two ushorts per state as above, rows [count, production*].
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Text.Lexing;

namespace FSharp.Text.Parsing
{
    /// <summary>What a reduction action sees: the right-hand side values (1-based) and their spans.</summary>
    public interface IParseState
    {
        object GetInput(int index);

        Position InputStartPosition(int index);

        Position InputEndPosition(int index);

        IDictionary<string, object> ParserLocalStore { get; }
    }

    /// <summary>Handed to the error handler when no action fits the lookahead.</summary>
    public sealed class ParseErrorContext<tok>
    {
        internal ParseErrorContext(FSharpList<int> shiftTokens, string message)
        {
            ShiftTokens = shiftTokens;
            Message = message;
        }

        /// <summary>The tags of the terminals the state could have shifted.</summary>
        public FSharpList<int> ShiftTokens { get; }

        public string Message { get; }
    }

    /// <summary>Thrown by the start production's action to carry the parse result out.</summary>
    public sealed class Accept : Exception
    {
        public Accept(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public sealed class Tables<tok>
    {
        public const ushort NoImmediateAction = 0xFFFF;
        public const int ShiftKind = 0, ReduceKind = 1, ErrorKind = 2, AcceptKind = 3;

        public Tables(FSharpFunc<IParseState, object>[] reductions, FSharpFunc<tok, int> tagOfToken,
            FSharpFunc<tok, object> dataOfToken, ushort[] actionTableElements, ushort[] actionTableRowOffsets,
            ushort[] reductionSymbolCounts, ushort[] immediateActions, ushort[] gotos, ushort[] sparseGotoTableRowOffsets,
            ushort[] productionToNonTerminalTable, FSharpFunc<ParseErrorContext<tok>, Unit> parseError)
        {
            this.reductions = reductions;
            this.tagOfToken = tagOfToken;
            this.dataOfToken = dataOfToken;
            this.actionTableElements = actionTableElements;
            this.actionTableRowOffsets = actionTableRowOffsets;
            this.reductionSymbolCounts = reductionSymbolCounts;
            this.immediateActions = immediateActions;
            this.gotos = gotos;
            this.sparseGotoTableRowOffsets = sparseGotoTableRowOffsets;
            this.productionToNonTerminalTable = productionToNonTerminalTable;
            this.parseError = parseError;
        }

        private readonly FSharpFunc<IParseState, object>[] reductions;
        private readonly FSharpFunc<tok, int> tagOfToken;
        private readonly FSharpFunc<tok, object> dataOfToken;
        private readonly ushort[] actionTableElements, actionTableRowOffsets, reductionSymbolCounts, immediateActions,
            gotos, sparseGotoTableRowOffsets, productionToNonTerminalTable;
        private readonly FSharpFunc<ParseErrorContext<tok>, Unit> parseError;

        private struct Entry
        {
            public int State;
            public object Value;
            public Position Start, End;
        }

        private sealed class State : IParseState
        {
            internal Entry[] Stack = new Entry[64];
            internal int Top = -1; // index of the top entry
            internal int Count;    // symbols of the production being reduced
            internal Position Start, End; // span of an empty right-hand side

            public IDictionary<string, object> ParserLocalStore { get; } = new Dictionary<string, object>();

            private ref Entry At(int index)
            {
                if (index < 1 || index > Count)
                    throw new ArgumentOutOfRangeException(nameof(index), "no input " + index + " in a production of " + Count + " symbols");
                return ref Stack[Top - Count + index];
            }

            public object GetInput(int index) => At(index).Value;

            public Position InputStartPosition(int index) => Count == 0 ? Start : At(index).Start;

            public Position InputEndPosition(int index) => Count == 0 ? End : At(index).End;

            internal void Push(int state, object value, Position start, Position end)
            {
                if (++Top == Stack.Length) Array.Resize(ref Stack, Stack.Length * 2);
                Stack[Top] = new Entry { State = state, Value = value, Start = start, End = end };
            }
        }

        private static int RowOffset(ushort[] offsets, int row) => (offsets[2 * row] << 16) | offsets[2 * row + 1];

        private int Action(int state, int tag)
        {
            int at = RowOffset(actionTableRowOffsets, state);
            int lo = 0, hi = actionTableElements[at] - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int t = actionTableElements[at + 2 + 2 * mid];
                if (t == tag) return actionTableElements[at + 3 + 2 * mid];
                if (t < tag) lo = mid + 1; else hi = mid - 1;
            }
            return actionTableElements[at + 1];
        }

        private int Goto(int nonTerminal, int state)
        {
            int at = sparseGotoTableRowOffsets[nonTerminal];
            int lo = 0, hi = gotos[at] - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int s = gotos[at + 1 + 2 * mid];
                if (s == state) return gotos[at + 2 + 2 * mid];
                if (s < state) lo = mid + 1; else hi = mid - 1;
            }
            throw new InvalidOperationException("no goto for nonterminal " + nonTerminal + " from state " + state);
        }

        private FSharpList<int> ShiftTokens(int state)
        {
            int at = RowOffset(actionTableRowOffsets, state);
            var tags = FSharpList<int>.Empty;
            for (int i = actionTableElements[at] - 1; i >= 0; i--)
                if (actionTableElements[at + 3 + 2 * i] >> 14 == ShiftKind)
                    tags = FSharpList<int>.Cons(actionTableElements[at + 2 + 2 * i], tags);
            return tags;
        }

        /// <summary>
        /// Runs the LR automaton from startState over the tokens the lexer reads from lexbuf and returns
        /// the value the start production's action hands out through Accept. The last argument is not
        /// used (every caller passes 0).
        /// </summary>
        public object Interpret<TChar>(FSharpFunc<LexBuffer<TChar>, tok> lexer, LexBuffer<TChar> lexbuf, int startState, int unused)
        {
            var ps = new State();
            ps.ParserLocalStore["LexBuffer"] = lexbuf;
            ps.Push(startState, null, default, default);
            bool haveToken = false;
            tok token = default;
            int tag = 0;
            Position tokenStart = default, tokenEnd = default, lastEnd = default;
            while (true)
            {
                int state = ps.Stack[ps.Top].State;
                int action;
                if (immediateActions[state] != NoImmediateAction)
                    action = (ReduceKind << 14) | immediateActions[state];
                else
                {
                    if (!haveToken)
                    {
                        token = lexer.Invoke(lexbuf);
                        tag = tagOfToken.Invoke(token);
                        tokenStart = lexbuf.StartPos;
                        tokenEnd = lexbuf.EndPos;
                        haveToken = true;
                    }
                    action = Action(state, tag);
                }
                int kind = action >> 14, arg = action & 0x3FFF;
                switch (kind)
                {
                    case ShiftKind:
                        ps.Push(arg, dataOfToken.Invoke(token), tokenStart, tokenEnd);
                        lastEnd = tokenEnd;
                        haveToken = false;
                        break;
                    case ReduceKind:
                    {
                        int n = reductionSymbolCounts[arg];
                        ps.Count = n;
                        // An empty right-hand side spans nothing, where the next token starts.
                        ps.Start = ps.End = haveToken ? tokenStart : lastEnd;
                        object value;
                        try
                        {
                            value = reductions[arg].Invoke(ps);
                        }
                        catch (Accept accept)
                        {
                            return accept.Value;
                        }
                        Position start = n == 0 ? ps.Start : ps.Stack[ps.Top - n + 1].Start;
                        Position end = n == 0 ? ps.End : ps.Stack[ps.Top].End;
                        ps.Top -= n;
                        ps.Count = 0;
                        int target = Goto(productionToNonTerminalTable[arg], ps.Stack[ps.Top].State);
                        ps.Push(target, value, start, end);
                        break;
                    }
                    case AcceptKind:
                        return ps.Stack[ps.Top].Value;
                    default:
                        parseError.Invoke(new ParseErrorContext<tok>(ShiftTokens(state), "syntax error"));
                        throw new InvalidOperationException("syntax error at offset " + tokenStart.pos_cnum);
                }
            }
        }
    }
}
