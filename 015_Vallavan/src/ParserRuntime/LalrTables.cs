/*
 * Builds LALR(1) parse tables from a line-based grammar and exposes them as packed ushort arrays.
 * Build runs the steps in a fixed order, each reading fields the previous one filled: Read numbers
 * productions and symbols, ComputeFirst derives nullability and FIRST sets, BuildStates enumerates
 * LR(0) kernels, Lookaheads attaches LALR(1) lookaheads to every kernel item, and BuildTables
 * turns shifts, reductions and gotos into rows. Terminals keep their tag numbers 0..nTerm-1, and
 * nonterminal i is the symbol nTerm+i. Items pack a production and a dot position into one int.
 */
using System;
using System.Collections.Generic;

namespace ParserRuntime
{
    /// <summary>
    /// Builds LALR(1) parse tables from the grammar text (ParserGrammar.Text) in the encoding that
    /// FSharp.Text.Parsing.Tables interprets (see the top of stubs/FsLexYacc/Parsing.cs). Conflicts are
    /// settled as fsyacc settles them: by the %left/%right/%nonassoc precedences where both sides have
    /// one, else shift over reduce, and between two reductions the earlier production.
    /// </summary>
    internal sealed class LalrTables
    {
        /// <summary>
        /// Filled only at the end of BuildTables. Each action row written there holds a count, a
        /// default action, then (terminal, action) pairs in ascending terminal order.
        /// </summary>
        internal ushort[] ActionTableElements, ActionTableRowOffsets, Gotos, SparseGotoTableRowOffsets,
            ReductionSymbolCounts, ProductionToNonTerminalTable, ImmediateActions,
            StateToProdIdxsTableElements, StateToProdIdxsTableRowOffsets;
        /// <summary>
        /// The left-hand nonterminal's name for each production, by production number.
        /// </summary>
        internal string[] ProductionNonTerminals;
        /// <summary>
        /// ShiftReduceConflicts counts only the shift/reduce clashes where the production or the
        /// terminal has no precedence. ReduceReduceConflicts counts every reduce/reduce clash.
        /// </summary>
        internal int StateCount, ShiftReduceConflicts, ReduceReduceConflicts;

        /// <summary>
        /// An action is kind &lt;&lt; 14 | arg, so the kind sits in the top two bits and arg must
        /// stay below 16384.
        /// </summary>
        private const int ShiftKind = 0, ReduceKind = 1, ErrorKind = 2;
        /// <summary>
        /// 4 * 64 = 256 bits, so Build accepts at most 255 terminal tags, because the propagate bit
        /// needs the 256th.
        /// </summary>
        private const int Words = 4; // bit sets over the terminals and one extra "propagate" bit

        /// <summary>
        /// nTerm is endOfInputTag + 1, so terminal tags must lie in 0..endOfInputTag and the end of
        /// input is always the highest tag.
        /// </summary>
        private int nTerm, hash; // hash: the "propagate" bit, one past the last terminal
        private readonly List<string> ntNames = new List<string>();
        private readonly Dictionary<string, int> ntIndex = new Dictionary<string, int>();
        /// <summary>
        /// lhs and rhs are indexed by production number; rhs holds terminal tags below nTerm and
        /// nTerm + nonterminal index above.
        /// </summary>
        private readonly List<int> lhs = new List<int>();
        private readonly List<int[]> rhs = new List<int[]>();
        /// <summary>
        /// Precedence levels start at 1, so 0 can only mean "none". Example: a %left on the fourth
        /// precedence line encodes as 4 * 4 + 1 = 17.
        /// </summary>
        private readonly List<int> prodPrec = new List<int>(); // precedence level * 4 + assoc, or 0
        private int[] termPrec; // same encoding per terminal
        /// <summary>
        /// The production numbers of each nonterminal, in ascending order.
        /// </summary>
        private List<int>[] prodsOf;
        private bool[] nullable;
        private ulong[][] first; // per nonterminal
        /// <summary>
        /// suffixFirst[p][len] is an empty set and suffixNullable[p][len] is true, so a dot at the
        /// end of a rule contributes only the inherited lookahead.
        /// </summary>
        private ulong[][][] suffixFirst; // per production and position: FIRST of rhs[pos..]
        private bool[][] suffixNullable;

        // LR(0) automaton: kernel items (production << 5 | dot) and transitions per state
        private readonly List<int[]> kernels = new List<int[]>();
        /// <summary>
        /// Per state, a symbol maps to the successor state; terminal keys become shifts and
        /// nonterminal keys become gotos.
        /// </summary>
        private readonly List<Dictionary<int, int>> transitions = new List<Dictionary<int, int>>();
        /// <summary>
        /// Kernels are keyed by their sorted, comma-joined items, so the same item set reached
        /// along different paths yields one state.
        /// </summary>
        private readonly Dictionary<string, int> stateOfKernel = new Dictionary<string, int>();

        internal static LalrTables Build(string grammar, IReadOnlyDictionary<string, int> terminalTags, int endOfInputTag,
            Func<string, IEnumerable<string>> family)
        {
            // Each step below reads fields the previous one filled, so they cannot be reordered.
            var t = new LalrTables();
            t.nTerm = endOfInputTag + 1;
            t.hash = t.nTerm;
            // The propagate bit must fit in the Words * 64 bits of every set.
            if (t.hash >= Words * 64) throw new InvalidOperationException("too many terminals for the bit sets");
            t.Read(grammar, terminalTags, family);
            t.ComputeFirst();
            t.BuildStates();
            t.BuildTables(t.Lookaheads());
            return t;
        }

        /// <summary>
        /// A name found in terminalTags is a terminal. Any other name becomes a new nonterminal the
        /// first time it is seen, even inside a rule body. Read later rejects any such name that
        /// never got its own rule, so a misspelled token fails there with "no rule for".
        /// </summary>
        private int Symbol(string name, IReadOnlyDictionary<string, int> terminalTags)
        {
            if (terminalTags.TryGetValue(name, out int tag)) return tag;
            if (!ntIndex.TryGetValue(name, out int nt))
            {
                nt = ntNames.Count;
                ntIndex[name] = nt;
                ntNames.Add(name);
            }
            return nTerm + nt;
        }

        private void Read(string grammar, IReadOnlyDictionary<string, int> terminalTags, Func<string, IEnumerable<string>> family)
        {
            var precOf = new Dictionary<string, int>();
            int level = 0, current = -1;
            var defined = new HashSet<int>();
            // One grammar line is either a precedence line or exactly one rule alternative (or a
            // whole %family of them).
            foreach (string raw in grammar.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("//")) continue;
                // Splitting on a null separator array splits on any whitespace, and empty entries
                // are dropped.
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words[0] == "%left" || words[0] == "%right" || words[0] == "%nonassoc")
                {
                    // Each precedence line raises the level by one, so later lines bind tighter.
                    level++;
                    int assoc = words[0] == "%left" ? 1 : words[0] == "%right" ? 2 : 3;
                    // Names that are not terminals, such as a pseudo-name used only with %prec,
                    // keep their value here only.
                    for (int i = 1; i < words.Length; i++) precOf[words[i]] = level * 4 + assoc;
                    continue;
                }
                int start = 0;
                if (words[0] == "|") start = 1;
                else if (words[0].EndsWith(":"))
                {
                    // current is the nonterminal index (symbol minus nTerm); it stays set for
                    // following "|" lines.
                    current = Symbol(words[0].TrimEnd(':'), terminalTags) - nTerm;
                    defined.Add(current);
                    start = 1;
                }
                else throw new FormatException("grammar line: " + line);
                // A "|" line before any "Name:" line leaves current at -1.
                if (current < 0) throw new FormatException("alternative before any rule: " + line);
                var body = new List<int>();
                int prec = 0;
                for (int i = start; i < words.Length; i++)
                {
                    if (words[i] == "%empty") continue;
                    // Consumes the next word as the name. A name missing from the precedence lines
                    // throws KeyNotFoundException.
                    if (words[i] == "%prec") { prec = precOf[words[++i]]; continue; }
                    // %family replaces the whole alternative with one single-terminal production
                    // per member, in the order family returns them. Each gets precedence 0, which
                    // the rightmost-terminal pass below then fills from its token. Words after
                    // %family are ignored, and a null body stops the normal production from being
                    // added as well.
                    if (words[i] == "%family")
                    {
                        foreach (string member in family(ntNames[current]))
                            AddProduction(current, new[] { Symbol("T_" + member, terminalTags) }, 0);
                        body = null;
                        break;
                    }
                    body.Add(Symbol(words[i], terminalTags));
                }
                if (body != null) AddProduction(current, body.ToArray(), prec);
            }
            // Every nonterminal that was referenced must have been opened by a "Name:" line.
            for (int nt = 0; nt < ntNames.Count; nt++)
                if (!defined.Contains(nt)) throw new FormatException("no rule for " + ntNames[nt]);
            termPrec = new int[nTerm];
            foreach (var kv in precOf)
                if (terminalTags.TryGetValue(kv.Key, out int tag)) termPrec[tag] = kv.Value;
            // A production without %prec takes the precedence of its rightmost terminal. Example:
            // "Exp T_PLUS Exp" gets T_PLUS's value; a rule with no terminals keeps 0.
            for (int p = 0; p < rhs.Count; p++)
                if (prodPrec[p] == 0)
                    for (int i = rhs[p].Length - 1; i >= 0; i--)
                        if (rhs[p][i] < nTerm) { prodPrec[p] = termPrec[rhs[p][i]]; break; }
            // prodsOf is built after all productions exist, so each list is in ascending
            // production order.
            prodsOf = new List<int>[ntNames.Count];
            for (int nt = 0; nt < prodsOf.Length; nt++) prodsOf[nt] = new List<int>();
            for (int p = 0; p < lhs.Count; p++) prodsOf[lhs[p]].Add(p);
        }

        private void AddProduction(int nt, int[] body, int prec)
        {
            // The dot is stored in 5 bits and ranges over 0..length, so a body may have at most 31
            // symbols.
            if (body.Length >= 32) throw new FormatException("right-hand side too long");
            lhs.Add(nt);
            rhs.Add(body);
            prodPrec.Add(prec);
        }

        /// <summary>
        /// Reports whether any bit was new; the fixpoint loops stop when no call reports growth.
        /// </summary>
        private static bool Or(ulong[] into, ulong[] from)
        {
            bool changed = false;
            for (int i = 0; i < Words; i++)
            {
                ulong v = into[i] | from[i];
                if (v != into[i]) { into[i] = v; changed = true; }
            }
            return changed;
        }

        /// <summary>
        /// Word index is bit &gt;&gt; 6 and bit position is bit &amp; 63. Example: bit 70 lives in
        /// word 1, bit 6.
        /// </summary>
        private static bool Has(ulong[] set, int bit) => (set[bit >> 6] & (1UL << (bit & 63))) != 0;

        private static void Set(ulong[] set, int bit) => set[bit >> 6] |= 1UL << (bit & 63);

        /// <summary>
        /// Iterates over all productions until neither a FIRST set nor a nullable flag changes.
        /// </summary>
        private void ComputeFirst()
        {
            int n = ntNames.Count;
            nullable = new bool[n];
            first = new ulong[n][];
            for (int i = 0; i < n; i++) first[i] = new ulong[Words];
            for (bool changed = true; changed;)
            {
                changed = false;
                for (int p = 0; p < rhs.Count; p++)
                {
                    int a = lhs[p];
                    bool allNullable = true;
                    // Walks the body left to right, adding FIRST of each symbol. It stops at a
                    // terminal or at the first nonterminal that is not (yet) nullable.
                    foreach (int s in rhs[p])
                    {
                        if (s < nTerm)
                        {
                            if (!Has(first[a], s)) { Set(first[a], s); changed = true; }
                            allNullable = false;
                            break;
                        }
                        changed |= Or(first[a], first[s - nTerm]);
                        if (!nullable[s - nTerm]) { allNullable = false; break; }
                    }
                    // An empty body never clears allNullable, so an %empty rule makes its
                    // nonterminal nullable on the first pass.
                    if (allNullable && !nullable[a]) { nullable[a] = true; changed = true; }
                }
            }
            // Suffix tables are built only after the fixpoint, because they depend on final FIRST
            // and nullable values.
            suffixFirst = new ulong[rhs.Count][][];
            suffixNullable = new bool[rhs.Count][];
            for (int p = 0; p < rhs.Count; p++)
            {
                int len = rhs[p].Length;
                suffixFirst[p] = new ulong[len + 1][];
                suffixNullable[p] = new bool[len + 1];
                suffixFirst[p][len] = new ulong[Words];
                suffixNullable[p][len] = true;
                for (int i = len - 1; i >= 0; i--)
                {
                    var f = new ulong[Words];
                    int s = rhs[p][i];
                    if (s < nTerm)
                    {
                        Set(f, s);
                        suffixNullable[p][i] = false;
                    }
                    else
                    {
                        Or(f, first[s - nTerm]);
                        if (nullable[s - nTerm])
                        {
                            // Only a nullable nonterminal lets FIRST of the rest of the body
                            // through; a terminal or non-nullable symbol blocks it.
                            Or(f, suffixFirst[p][i + 1]);
                            suffixNullable[p][i] = suffixNullable[p][i + 1];
                        }
                    }
                    suffixFirst[p][i] = f;
                }
            }
        }

        /// <summary>
        /// Example: production 3 with the dot after two symbols is 3 &lt;&lt; 5 | 2 = 98.
        /// </summary>
        private static int Item(int prod, int dot) => (prod << 5) | dot;

        /// <summary>
        /// Sorts the caller's array in place, so kernels with the same items in any order share one
        /// key. It returns the existing state, or appends a new state with an empty transition map.
        /// </summary>
        private int StateOf(int[] kernel)
        {
            Array.Sort(kernel);
            string key = string.Join(",", kernel);
            if (stateOfKernel.TryGetValue(key, out int s)) return s;
            s = kernels.Count;
            kernels.Add(kernel);
            transitions.Add(new Dictionary<int, int>());
            stateOfKernel[key] = s;
            return s;
        }

        /// <summary>The LR(0) closure of a state: its kernel items, then the productions added (dot 0).</summary>
        private List<int> Closure(int state, int[] stamp, int mark)
        {
            var items = new List<int>(kernels[state]);
            for (int i = 0; i < items.Count; i++)
            {
                int p = items[i] >> 5, dot = items[i] & 31;
                if (dot < rhs[p].Length && rhs[p][dot] >= nTerm)
                {
                    int nt = rhs[p][dot] - nTerm;
                    if (stamp[nt] == mark) continue;
                    stamp[nt] = mark;
                    foreach (int q in prodsOf[nt]) items.Add(Item(q, 0));
                }
            }
            return items;
        }

        private void BuildStates()
        {
            // State 0's kernel is production 0 with the dot at 0, so the first grammar rule is the
            // augmented start.
            StateOf(new[] { Item(0, 0) });
            // BuildStates passes mark s + 1, which differs for every state and never equals the
            // initial 0 in stamp.
            var stamp = new int[ntNames.Count];
            // kernels grows while this loop runs, so newly found states are processed later in the
            // same loop.
            for (int s = 0; s < kernels.Count; s++)
            {
                // Sorted by symbol so successor states are numbered in a fixed order from run to
                // run.
                var next = new SortedDictionary<int, List<int>>();
                foreach (int item in Closure(s, stamp, s + 1))
                {
                    int p = item >> 5, dot = item & 31;
                    if (dot == rhs[p].Length) continue;
                    int x = rhs[p][dot];
                    if (!next.TryGetValue(x, out var list)) next[x] = list = new List<int>();
                    list.Add(Item(p, dot + 1));
                }
                foreach (var kv in next) transitions[s][kv.Key] = StateOf(kv.Value.ToArray());
            }
            StateCount = kernels.Count;
        }

        /// <summary>
        /// The LR(1) closure of a kernel whose items carry the given lookaheads: each item with its
        /// lookahead set (the added productions have dot 0).
        /// </summary>
        private Dictionary<int, ulong[]> Closure1(int[] kernel, ulong[][] kernelLookaheads)
        {
            var la = new Dictionary<int, ulong[]>();
            var work = new Stack<int>();
            for (int k = 0; k < kernel.Length; k++)
            {
                // Cloned so the caller's lookahead arrays are never modified here.
                la[kernel[k]] = (ulong[])kernelLookaheads[k].Clone();
                work.Push(kernel[k]);
            }
            while (work.Count > 0)
            {
                int item = work.Pop();
                int p = item >> 5, dot = item & 31;
                if (dot == rhs[p].Length || rhs[p][dot] < nTerm) continue;
                // dot < length here, so dot + 1 is at most length and the suffix entry exists.
                var add = (ulong[])suffixFirst[p][dot + 1].Clone();
                if (suffixNullable[p][dot + 1]) Or(add, la[item]);
                foreach (int q in prodsOf[rhs[p][dot] - nTerm])
                {
                    int qi = Item(q, 0);
                    if (!la.TryGetValue(qi, out var cur)) { la[qi] = (ulong[])add.Clone(); work.Push(qi); }
                    else if (Or(cur, add)) work.Push(qi);
                }
            }
            return la;
        }

        /// <summary>LALR(1) lookaheads of every kernel item, by spontaneous generation and propagation.</summary>
        private ulong[][][] Lookaheads()
        {
            var la = new ulong[StateCount][][];
            for (int s = 0; s < StateCount; s++)
            {
                la[s] = new ulong[kernels[s].Length][];
                for (int k = 0; k < la[s].Length; k++) la[s][k] = new ulong[Words];
            }
            // nTerm - 1 is endOfInputTag.
            Set(la[0][0], nTerm - 1); // the end of input follows the start
            var propagate = new List<(int, int)>[StateCount][];
            // A one-element array, so a single kernel item can be passed to Closure1 as its own
            // lookahead list.
            var probe = new ulong[1][];
            for (int s = 0; s < StateCount; s++)
            {
                int[] kernel = kernels[s];
                propagate[s] = new List<(int, int)>[kernel.Length];
                for (int k = 0; k < kernel.Length; k++)
                {
                    propagate[s][k] = new List<(int, int)>();
                    probe[0] = new ulong[Words];
                    Set(probe[0], hash);
                    var single = new[] { kernel[k] };
                    foreach (var kv in Closure1(single, probe))
                    {
                        int p = kv.Key >> 5, dot = kv.Key & 31;
                        if (dot == rhs[p].Length) continue;
                        // Closure1 adds the same items as the LR(0) closure, so every symbol after
                        // a dot has a transition recorded in BuildStates.
                        int target = transitions[s][rhs[p][dot]];
                        // The advanced item is in the target kernel by construction; j is its
                        // position in that sorted kernel.
                        int j = Array.IndexOf(kernels[target], Item(p, dot + 1));
                        var spont = (ulong[])kv.Value.Clone();
                        // The propagate bit is removed so it never becomes a real lookahead.
                        spont[hash >> 6] &= ~(1UL << (hash & 63));
                        Or(la[target][j], spont);
                        if (Has(kv.Value, hash)) propagate[s][k].Add((target, j));
                    }
                }
            }
            // Copies lookaheads along propagation links until a full pass adds nothing.
            for (bool changed = true; changed;)
            {
                changed = false;
                for (int s = 0; s < StateCount; s++)
                    for (int k = 0; k < propagate[s].Length; k++)
                        foreach (var (t, j) in propagate[s][k])
                            changed |= Or(la[t][j], la[s][k]);
            }
            return la;
        }

        /// <summary>
        /// Example: a reduce by production 5 encodes as 1 &lt;&lt; 14 | 5 = 0x4005; the error
        /// action is 0x8000.
        /// </summary>
        private static ushort Encode(int kind, int arg) => (ushort)((kind << 14) | arg);

        private void BuildTables(ulong[][][] la)
        {
            // Guards the 14-bit argument of Encode for both state and production numbers.
            if (StateCount >= 1 << 14 || rhs.Count >= 1 << 14) throw new InvalidOperationException("tables too large");
            var elements = new List<ushort>();
            // Two ushorts per state hold the high and low 16 bits of the row's start index in
            // elements.
            var rowOffsets = new ushort[2 * StateCount];
            var immediate = new ushort[StateCount];
            var prodElements = new List<ushort>();
            var prodOffsets = new ushort[2 * StateCount];
            // Gotos are collected per nonterminal as (from state, to state) pairs.
            var gotoRows = new List<(int, int)>[ntNames.Count];
            for (int nt = 0; nt < gotoRows.Length; nt++) gotoRows[nt] = new List<(int, int)>();
            for (int s = 0; s < StateCount; s++)
            {
                var actions = new SortedDictionary<int, int>();
                foreach (var kv in transitions[s])
                {
                    // Shifts are entered first, so any reduction on the same terminal finds them
                    // as the existing action.
                    if (kv.Key < nTerm) actions[kv.Key] = Encode(ShiftKind, kv.Value);
                    else gotoRows[kv.Key - nTerm].Add((s, kv.Value));
                }
                var reduces = new HashSet<int>();
                // Full LR(1) closure of the state with its kernel lookaheads; completed items
                // yield reductions.
                foreach (var kv in Closure1(kernels[s], la[s]))
                {
                    int p = kv.Key >> 5, dot = kv.Key & 31;
                    if (dot != rhs[p].Length) continue;
                    for (int w = 0; w < Words; w++)
                    for (ulong bits = kv.Value[w]; bits != 0; bits &= bits - 1)
                    {
                        int t = w * 64 + System.Numerics.BitOperations.TrailingZeroCount(bits);
                        if (t >= nTerm) continue;
                        // Records every production reducible here, even if a conflict later
                        // removes its action.
                        reduces.Add(p);
                        if (!actions.TryGetValue(t, out int existing)) { actions[t] = Encode(ReduceKind, p); continue; }
                        int kind = existing >> 14, arg = existing & 0x3FFF;
                        if (kind == ReduceKind)
                        {
                            ReduceReduceConflicts++;
                            // The lower production number wins, and the clash is counted either
                            // way.
                            if (p < arg) actions[t] = Encode(ReduceKind, p);
                        }
                        else if (kind == ShiftKind)
                        {
                            int pp = prodPrec[p], tp = termPrec[t];
                            // Without precedence on both sides, the shift stays.
                            if (pp == 0 || tp == 0) { ShiftReduceConflicts++; continue; }
                            // Reduces when the production's level is higher, or equal with a %left
                            // terminal. Equal with %nonassoc becomes an error; anything else keeps
                            // the shift. A terminal already set to error stays error, since
                            // neither branch above handles that kind.
                            if ((pp >> 2) > (tp >> 2) || ((pp >> 2) == (tp >> 2) && (tp & 3) == 1)) actions[t] = Encode(ReduceKind, p);
                            else if ((pp >> 2) == (tp >> 2) && (tp & 3) == 3) actions[t] = Encode(ErrorKind, 0);
                        }
                    }
                }
                bool anyShift = false;
                foreach (var v in actions.Values) anyShift |= v >> 14 == ShiftKind;
                // Only a state whose single kernel item is complete, with exactly one reducible
                // production and no shift, gets that production as its immediate action; every
                // other state gets 0xFFFF.
                immediate[s] = reduces.Count == 1 && !anyShift && kernels[s].Length == 1 && (kernels[s][0] & 31) == rhs[kernels[s][0] >> 5].Length
                    ? (ushort)(kernels[s][0] >> 5) : (ushort)0xFFFF;
                // A state that reduces by one production only makes that reduction its default, so its
                // row lists just the shifts (and any error a %nonassoc set).
                int fallback = Encode(ErrorKind, 0);
                // kept starts as every action in ascending terminal order.
                var kept = new List<KeyValuePair<int, int>>(actions);
                // Holds distinct encoded reduce actions, so one production on many terminals
                // counts once.
                var reducing = new HashSet<int>();
                foreach (var kv in actions)
                    if (kv.Value >> 14 == ReduceKind) reducing.Add(kv.Value);
                if (reducing.Count == 1)
                {
                    foreach (int r in reducing) fallback = r;
                    // Entries equal to the default are dropped, leaving shifts, error actions and
                    // nothing else.
                    kept.RemoveAll(kv => kv.Value == fallback);
                }
                // Row start index, split into high and low halves as described at rowOffsets.
                int at = elements.Count;
                rowOffsets[2 * s] = (ushort)(at >> 16);
                rowOffsets[2 * s + 1] = (ushort)at;
                // Row layout: entry count, default action, then terminal/action pairs.
                elements.Add((ushort)kept.Count);
                elements.Add((ushort)fallback);
                foreach (var kv in kept)
                {
                    elements.Add((ushort)kv.Key);
                    elements.Add((ushort)kv.Value);
                }
                // Per state: kernel item count, then the production of each kernel item, so a
                // production can appear twice with different dots.
                int pat = prodElements.Count;
                prodOffsets[2 * s] = (ushort)(pat >> 16);
                prodOffsets[2 * s + 1] = (ushort)pat;
                prodElements.Add((ushort)kernels[s].Length);
                foreach (int item in kernels[s]) prodElements.Add((ushort)(item >> 5));
            }
            // Goto layout per nonterminal: pair count, then (from state, to state) pairs.
            var gotos = new List<ushort>();
            var gotoOffsets = new ushort[ntNames.Count];
            for (int nt = 0; nt < gotoRows.Length; nt++)
            {
                // gotoOffsets holds one ushort per nonterminal, so each row must start at an index
                // that fits in 16 bits.
                if (gotos.Count > ushort.MaxValue) throw new InvalidOperationException("goto table too large");
                gotoOffsets[nt] = (ushort)gotos.Count;
                gotos.Add((ushort)gotoRows[nt].Count);
                foreach (var (from, to) in gotoRows[nt]) { gotos.Add((ushort)from); gotos.Add((ushort)to); }
            }
            ActionTableElements = elements.ToArray();
            ActionTableRowOffsets = rowOffsets;
            ImmediateActions = immediate;
            Gotos = gotos.ToArray();
            SparseGotoTableRowOffsets = gotoOffsets;
            StateToProdIdxsTableElements = prodElements.ToArray();
            StateToProdIdxsTableRowOffsets = prodOffsets;
            // ReductionSymbolCounts is the right-hand side length, the number of stack entries a
            // reduction removes.
            ReductionSymbolCounts = new ushort[rhs.Count];
            ProductionToNonTerminalTable = new ushort[rhs.Count];
            ProductionNonTerminals = new string[rhs.Count];
            for (int p = 0; p < rhs.Count; p++)
            {
                ReductionSymbolCounts[p] = (ushort)rhs[p].Length;
                ProductionToNonTerminalTable[p] = (ushort)lhs[p];
                ProductionNonTerminals[p] = ntNames[lhs[p]];
            }
        }
    }
}
