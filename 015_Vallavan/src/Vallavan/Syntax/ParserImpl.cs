// Helpers for Setting up Parsers ------------------------------------------------------------------
namespace Vallavan.Syntax
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using FSharp.Text.Lexing;
    using FSharp.Text.Parsing;
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Implements the parser tables and entry points.
    /// </summary>
    public static partial class Parser
    {
        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_gotos
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.Gotos; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_sparseGotoTableRowOffsets
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.SparseGotoTableRowOffsets; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_stateToProdIdxsTableElements
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.StateToProdIdxsTableElements; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_stateToProdIdxsTableRowOffsets
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.StateToProdIdxsTableRowOffsets; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        public static int _fsyacc_action_rows
        {
            // The row count is hard-coded rather than read from the startup module. It must agree
            // with the row offsets of the action table below, or lookups will index past the rows.
            [DebuggerNonUserCode]
            get { return 2615; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_actionTableElements
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.ActionTableElements; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_actionTableRowOffsets
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.ActionTableRowOffsets; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_reductionSymbolCounts
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.ReductionSymbolCounts; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_productionToNonTerminalTable
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.ProductionToNonTerminalTable; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static ushort[] _fsyacc_immediateActions
        {
            get { return global::ParserRuntime.Startup.Syntax.Parser.ImmediateActions; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::System.Lazy<FSharpFunc<IParseState, object>[]> _fsyacc_reductions
        {
            // The reduction closures sit behind Lazy, so they are only built when Value is first
            // read.
            get { return global::ParserRuntime.Startup.Syntax.Parser.Reductions; }
        }

        /// <summary>
        /// Parser tables for the grammar.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::FSharp.Text.Parsing.Tables<Parser.token> tables
        {
            // All parsing goes through this one tables object, and its arrays are the same ones
            // the getters above return.
            get { return global::ParserRuntime.Startup.Syntax.Parser.Tables; }
        }

        /// <summary>
        /// Interpret the parser.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new[] { 1, 1, 1 })]
        public static object engine<a>(
            FSharpFunc<LexBuffer<a>, Parser.token> lexer,
            LexBuffer<a> lexbuf,
            int startState)
        {
            // The caller picks the start state, so any entry point in the tables can be reached
            // from here. The start method below fixes it to state 0. The result is untyped, so
            // callers must cast it to the type produced by that entry point's grammar rule.
            return tables.Interpret(lexer, lexbuf, startState, 0);
        }

        /// <summary>
        /// Starts the parser and interprets the result.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new[] { 1, 1 })]
        public static global::ParserHelper.ParseResultContainer start<a>(
            FSharpFunc<LexBuffer<a>, Parser.token> lexer,
            LexBuffer<a> lexbuf)
            => (global::ParserHelper.ParseResultContainer)tables.Interpret(lexer, lexbuf, 0, 0);

        /// <summary>
        /// Triggers initialization of the module's static data.
        /// </summary>
        static Parser()
        {
            // Writing and then reading InitTrigger touches a static field of the startup type.
            // That makes the runtime run its type initializer before any table getter below is
            // used, so those getters never see uninitialised data.
            global::ParserRuntime.Startup.Syntax.Parser.InitTrigger = 0;
            // The discarded read is the second access, and it keeps the write from standing alone.
            // Removing either line can let the first table access happen before the startup module
            // has run its initialiser.
            _ = global::ParserRuntime.Startup.Syntax.Parser.InitTrigger;
        }
    }
}
