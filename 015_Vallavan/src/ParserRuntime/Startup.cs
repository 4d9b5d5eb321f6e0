/*
 * Builds the LALR parse tables for the Vallavan.Syntax.Parser grammar once, inside Parser's static
 * constructor. It names every token tag, gathers the identifier families and passes both to
 * LalrTables.Build with the grammar text and the end-of-input tag. It then copies the resulting
 * arrays into static fields, checks the reduction actions against the production count and packs
 * everything into one Tables value.
 */
using System;
using System.Collections.Generic;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;

namespace ParserRuntime.Startup.Syntax
{
    /// <summary>
    /// The parse tables that Vallavan.Syntax.Parser reads (ParserImpl.cs), built once, when the type is
    /// first used, from the grammar text by LalrTables; the reductions are the action classes in
    /// production order (Parser.ActionTableFactory).
    /// </summary>
    internal static class Parser
    {
        internal static int InitTrigger;

        /// <summary>
        /// Every array is assigned once, from the LalrTables result, and the readonly modifier
        /// stops any later reassignment of these references.
        /// </summary>
        internal static readonly ushort[] Gotos, SparseGotoTableRowOffsets, StateToProdIdxsTableElements,
            StateToProdIdxsTableRowOffsets, ActionTableElements, ActionTableRowOffsets, ReductionSymbolCounts,
            ProductionToNonTerminalTable, ImmediateActions;

        internal static readonly Lazy<FSharpFunc<IParseState, object>[]> Reductions;

        internal static readonly Tables<global::Vallavan.Syntax.Parser.token> Tables;

        static Parser()
        {
            var tags = new Dictionary<string, int>();
            // Tags 0 through 215 inclusive, 216 in all, are keyed by the name token_to_string
            // prints. If two tags print the same name, the later tag overwrites the earlier one.
            for (int tag = 0; tag <= 215; tag++)
                tags[global::Vallavan.Syntax.Parser.token_to_string(new global::Vallavan.Syntax.Parser.token(tag))] = tag;
            var families = new Dictionary<string, string[]>();
            foreach (var family in global::Vallavan.ALLexYacc.ParserGrammarTables.identifierFamilies)
                families[family.Item1] = family.Item2;
            int endOfInput = global::Vallavan.Syntax.Parser._fsyacc_endOfInputTag;
            // The family callback indexes the dictionary directly. A family name that the grammar
            // uses but identifierFamilies lacks therefore throws KeyNotFoundException while the
            // type initialises.
            LalrTables t = LalrTables.Build(ParserGrammar.Text, tags, endOfInput, name => families[name]);
            Gotos = t.Gotos;
            SparseGotoTableRowOffsets = t.SparseGotoTableRowOffsets;
            StateToProdIdxsTableElements = t.StateToProdIdxsTableElements;
            StateToProdIdxsTableRowOffsets = t.StateToProdIdxsTableRowOffsets;
            ActionTableElements = t.ActionTableElements;
            ActionTableRowOffsets = t.ActionTableRowOffsets;
            ReductionSymbolCounts = t.ReductionSymbolCounts;
            ProductionToNonTerminalTable = t.ProductionToNonTerminalTable;
            ImmediateActions = t.ImmediateActions;
            Reductions = new Lazy<FSharpFunc<IParseState, object>[]>(() => global::Vallavan.Syntax.Parser.ActionTableFactory.Instance.Invoke(null));
            // Reading Value here runs the action factory during the static constructor. A count
            // that differs from the number of productions stops initialisation, so every later use
            // of Parser fails with TypeInitializationException rather than reducing with a
            // mismatched action.
            if (Reductions.Value.Length != ReductionSymbolCounts.Length)
                throw new InvalidOperationException("the grammar has " + ReductionSymbolCounts.Length + " productions and the action table " + Reductions.Value.Length);
            // This comes after the count check because it hands the same reduction array to the
            // runtime Tables.
            Tables = new Tables<global::Vallavan.Syntax.Parser.token>(Reductions.Value,
                global::Vallavan.Syntax.Parser.TokenTagAction.TokenTagActionInstance,
                global::Vallavan.Syntax.Parser.TokenDataAction.TokenDataActionInstance,
                ActionTableElements, ActionTableRowOffsets, ReductionSymbolCounts, ImmediateActions, Gotos,
                SparseGotoTableRowOffsets, ProductionToNonTerminalTable,
                global::Vallavan.Syntax.Parser.ParseErrorAction.ParseErrorActionInstance);
        }
    }
}
