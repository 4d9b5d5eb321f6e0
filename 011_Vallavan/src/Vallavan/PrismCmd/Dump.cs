/*
 * Runs a command-line canonical dump of a workspace. The parse result is turned into a scope, an
 * insights selection and usage targets, and these are passed to runAsync. runAsync loads the
 * symbol index and, for scopes that need it, starts a procedural code-graph service first. It then
 * hands everything to the canonical dump runner and prints where the dump went. The symbol index
 * is disposed on every path out. The static properties read and write option and argument objects
 * held in LoggingCommands, so the handler and the validators share those instances.
 */
using System;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CommandDefinitions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Runner = Vallavan.Services.Dump.Canonical.Runner;

namespace Vallavan.PrismCmd
{
    /// CLI for the canonical dump emitter.
    /// Loads the symbol index of the active workspace, builds a code-graph procedural
    /// service when the scope requires it, and writes a canonical dump tree.
    public static partial class Dump
    {
        /// All scopes the dump emitter can produce.
        internal sealed class ScopeChoice : IEquatable<ScopeChoice>, IComparable<ScopeChoice>, IComparable
        {
            internal static readonly ScopeChoice All = new ScopeChoice(0, "All");
            internal static readonly ScopeChoice SymbolIndex = new ScopeChoice(1, "SymbolIndex");
            internal static readonly ScopeChoice CodeGraph = new ScopeChoice(2, "CodeGraph");
            internal static readonly ScopeChoice Insights = new ScopeChoice(3, "Insights");
            internal static readonly ScopeChoice Usages = new ScopeChoice(4, "Usages");
            internal static readonly ScopeChoice Diagnostics = new ScopeChoice(5, "Diagnostics");
            internal static readonly ScopeChoice Provenance = new ScopeChoice(6, "Provenance");

            private readonly string name;

            private ScopeChoice(int tag, string name)
            {
                Tag = tag;
                this.name = name;
            }

            internal int Tag { get; }

            /// <summary>
            /// Maps each instance to the runner's matching DumpScope. All, and any instance that
            /// matches none of the named checks, falls through to DumpScope.All.
            /// </summary>
            internal Runner.DumpScope AsDumpScope
            {
                get
                {
                    if (this == SymbolIndex) return Runner.DumpScope.SymbolIndex;
                    if (this == CodeGraph) return Runner.DumpScope.CodeGraph;
                    if (this == Insights) return Runner.DumpScope.Insights;
                    if (this == Usages) return Runner.DumpScope.Usages;
                    if (this == Diagnostics) return Runner.DumpScope.Diagnostics;
                    if (this == Provenance) return Runner.DumpScope.Provenance;
                    return Runner.DumpScope.All;
                }
            }

            /// Whether this scope requires the procedural code-graph service.
            internal bool NeedsGraph
            {
                // Only All, CodeGraph and Insights return true. runAsync uses this to decide
                // whether to build and start a graph service or pass None.
                get
                {
                    return this == All
                        || this == CodeGraph
                        || this == Insights;
                }
            }

            /// <summary>
            /// Matching ignores case, and the two multi-word scopes accept both hyphenated and
            /// joined spellings, so "Code-Graph" and "codegraph" both give CodeGraph. An unknown
            /// string returns null, which is F#'s None, and callers test for it with `== null`.
            /// </summary>
            internal static FSharpOption<ScopeChoice> TryParse(string s)
            {
                switch (s.ToLowerInvariant())
                {
                    case "all": return FSharpOption<ScopeChoice>.Some(All);
                    case "symbol-index":
                    case "symbolindex": return FSharpOption<ScopeChoice>.Some(SymbolIndex);
                    case "code-graph":
                    case "codegraph": return FSharpOption<ScopeChoice>.Some(CodeGraph);
                    case "insights": return FSharpOption<ScopeChoice>.Some(Insights);
                    case "usages": return FSharpOption<ScopeChoice>.Some(Usages);
                    case "diagnostics": return FSharpOption<ScopeChoice>.Some(Diagnostics);
                    case "provenance": return FSharpOption<ScopeChoice>.Some(Provenance);
                    default: return null;
                }
            }

            public bool Equals(ScopeChoice obj)
            {
                return obj != null && Tag == obj.Tag;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as ScopeChoice);
            }

            public override int GetHashCode()
            {
                return Tag;
            }

            public int CompareTo(ScopeChoice obj)
            {
                // Orders by Tag, and any instance sorts after null. For example, CodeGraph (2)
                // against Insights (3) gives -1.
                return obj == null ? 1 : Tag - obj.Tag;
            }

            public int CompareTo(object obj)
            {
                // The cast throws for a non-null argument that is not a ScopeChoice.
                return CompareTo((ScopeChoice)obj);
            }

            public override string ToString()
            {
                return name;
            }
        }

        /// Parse `<Kind>:<Name>[@<ModuleId>]`.
        internal static FSharpResult<Runner.InsightsObjectRequest, string> tryParseInsightsObject(string token)
        {
            // The last '@' is used, so an '@' earlier in the name stays part of the name.
            int atIdx = token.LastIndexOf('@');

            string objStr;
            FSharpValueOption<Guid> modScope;
            if (atIdx < 0)
            {
                objStr = token;
                modScope = FSharpValueOption<Guid>.ValueNone;
            }
            else
            {
                // The text after '@' only counts as a module scope if it parses as a GUID.
                // Otherwise the whole token, '@' included, is treated as the object part. For
                // example, "Proc:a@b" yields the name "a@b" with no module.
                string suffix = token.Substring(atIdx + 1).Trim();

                if (Guid.TryParse(suffix, out Guid g))
                {
                    objStr = token.Substring(0, atIdx);
                    modScope = FSharpValueOption<Guid>.NewValueSome(g);
                }
                else
                {
                    objStr = token;
                    modScope = FSharpValueOption<Guid>.ValueNone;
                }
            }

            // The first colon splits kind from name, so any later colons stay in the name.
            int colonIdx = objStr.IndexOf(':');

            // Rejects tokens with no colon (index -1), an empty kind such as ":Orders" (index 0)
            // and an empty name such as "Table:" (colon last). For "Table:Orders" the colon is at
            // 5 of 12, so it passes.
            if (colonIdx <= 0 || colonIdx == objStr.Length - 1)
            {
                return FSharpResult<Runner.InsightsObjectRequest, string>.NewError(
                    "Invalid --insights-object token '" + token + "': expected '<Kind>:<Name>[@<ModuleId>]'");
            }

            string kindStr = objStr.Substring(0, colonIdx).Trim();
            string name = objStr.Substring(colonIdx + 1).Trim();

            // Kind recognition is left entirely to the syntax parser. A kind it does not accept
            // produces the second error message, which quotes the trimmed kind text.
            FSharpValueOption<Vallavan.Syntax.ObjectType> objKind = Vallavan.Syntax.Typex_ObjectType.TryParseObjectType(kindStr.AsSpan());
            if (objKind.IsSome)
            {
                return FSharpResult<Runner.InsightsObjectRequest, string>.NewOk(
                    new Runner.InsightsObjectRequest(objKind.Item, name, modScope));
            }

            return FSharpResult<Runner.InsightsObjectRequest, string>.NewError(
                "Unknown object kind '" + kindStr + "' in '" + token + "'");
        }

        /// <summary>
        /// If there is no synchronization context and the default scheduler is current, the body is
        /// awaited on the current thread. Otherwise Task.Run moves it onto the thread pool, and its
        /// Task&lt;T&gt; overload unwraps the inner task.
        /// </summary>
        private static Task<T> runInBackground<T>(Func<Task<T>> body)
        {
            if (SynchronizationContext.Current == null && TaskScheduler.Current == TaskScheduler.Default)
            {
                return body();
            }

            return Task.Run(body);
        }

        internal static Task<int> runAsync(
            string workspace,
            string outputDir,
            ScopeChoice scope,
            Runner.InsightsScope insightsScope,
            string[] usageTargets,
            ILogger logger)
        {
            // Every failure inside, including index loading, graph start-up and dump writing, ends
            // in the catch. There it is logged and turned into exit code -1 instead of
            // propagating.
            return runInBackground(async () =>
            {
                try
                {
                    // The loaded index must be disposed afterwards. That is why the rest of the
                    // work sits in a try whose finally calls disposeIndexAsync.
                    var sourceRef = resolveSourceRef(workspace);
                    Report.LoadedSymbolIndex tmpIndex =
                        await FSharpAsync.StartImmediateAsTask(Report.loadSymbolsAsync(sourceRef, logger, false, null), null);

                    try
                    {
                        WorkspaceSymbolIndex symbols = tmpIndex.symbolIndex;

                        // When the scope needs a graph, the service is built from the loaded
                        // symbols and fully started before the dump runs. Otherwise None is passed
                        // as a completed task.
                        FSharpOption<ICodeGraphService> svc = await (
                            scope.NeedsGraph
                                ? runInBackground(async () =>
                                {
                                    var opts = new ProceduralGraphServerOptions(symbols, logger);
                                    ICodeGraphService graphService = ProceduralGraphServer.New(opts, null);
                                    // The Progress instance has no handler attached, so start-up
                                    // progress reports are not observed.
                                    await FSharpAsync.StartImmediateAsTask(
                                        graphService.StartAsync(CodeGraphDetail.Procedural, new Progress<CodeGraphStartProgressInfo>()),
                                        null);
                                    return FSharpOption<ICodeGraphService>.Some(graphService);
                                })
                                : Task.FromResult<FSharpOption<ICodeGraphService>>(null));

                        // The output directory is made absolute here. The printed "written to"
                        // path is then the resolved location, not the text as typed.
                        var request = new Runner.DumpRequest(
                            Path.GetFullPath(outputDir),
                            scope.AsDumpScope,
                            insightsScope,
                            usageTargets);

                        Runner.DumpResult result =
                            await FSharpAsync.StartImmediateAsTask(Runner.runAsync(symbols, svc, request), null);

                        // The summary goes to standard output, and failures go to standard error
                        // and the logger.
                        Console.WriteLine();
                        Console.WriteLine("Canonical dump written to: " + request.DumpRoot);
                        Console.WriteLine("  rootSha256: " + result.Manifest.RootSha256);
                        Console.WriteLine("  sections:   " + string.Join(", ", result.EmittedSections));

                        return 0;
                    }
                    finally
                    {
                        // Runs on both success and failure of the dump. An exception thrown while
                        // disposing still reaches the outer catch.
                        await disposeIndexAsync(tmpIndex, null);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Dump failed");
                    Console.Error.WriteLine("Dump failed: " + ex.Message);
                    return -1;
                }
            });
        }

        /// <summary>
        /// These properties give dump-specific names to option and argument objects that live in
        /// LoggingCommands. The settable ones assign back into LoggingCommands, so a change is seen
        /// by every reader of that shared field.
        /// </summary>
        public static Command command => LoggingCommands.LogCommand;

        internal static Command AliasCommand => LoggingCommands.LogTailCommand;

        internal static Command ActiveCommand
        {
            get => LoggingCommands.LogExtraCommand;
            set => LoggingCommands.LogExtraCommand = value;
        }

        internal static Argument<string> WorkspaceArgument => LoggingCommands.LogPathArgument;

        internal static Argument<string> OutputDirArgument => LoggingCommands.LogFilterArgument;

        internal static Argument<string> ExtraArgument
        {
            get => LoggingCommands.LogExtraArgument;
            set => LoggingCommands.LogExtraArgument = value;
        }

        /// <summary>
        /// The scope value is read back through this property in CommandHandler and checked by
        /// ScopeValidator.
        /// </summary>
        internal static Option<string> ScopeOption => LoggingCommands.LogFileOption;

        internal static Option<string> ScopeAliasOption => LoggingCommands.LogDirectoryOption;

        internal static Option<string> OutputOption
        {
            get => LoggingCommands.LogSinkOption;
            set => LoggingCommands.LogSinkOption = value;
        }

        internal static Option<string> LogFileOption => LoggingCommands.LogFormatOption;

        internal static Option<LogEventLevel> LogLevelOption => LoggingCommands.LogLevelOption;

        /// <summary>
        /// Raw "&lt;Kind&gt;:&lt;Name&gt;[@&lt;ModuleId&gt;]" tokens that CommandHandler runs
        /// through InsightsObjectParser.
        /// </summary>
        internal static Option<string[]> InsightsObjectOption => LoggingCommands.LogIncludeOption;

        internal static Option<string[]> InsightsObjectAliasOption => LoggingCommands.LogExcludeOption;

        internal static Option<string[]> InsightsObjectFilterOption
        {
            get => LoggingCommands.LogPatternsOption;
            set => LoggingCommands.LogPatternsOption = value;
        }

        internal static Option<bool> InsightsAllOption => LoggingCommands.LogVerboseOption;

        internal static Option<bool> InsightsAllAliasOption
        {
            get => LoggingCommands.LogQuietOption;
            set => LoggingCommands.LogQuietOption = value;
        }

        internal static Option<string[]> UsageTargetOption => LoggingCommands.LogTagsOption;

        internal static Option<string[]> UsageTargetAliasOption => LoggingCommands.LogNamesOption;

        internal static Option<string[]> UsageTargetFilterOption
        {
            get => LoggingCommands.LogScopesOption;
            set => LoggingCommands.LogScopesOption = value;
        }

        /// <summary>
        /// CommandHandler passes this flag on as the transitive setting of the insights filter.
        /// </summary>
        internal static Option<bool> StrictOption => LoggingCommands.LogTimestampOption;

        internal static Option<bool> StrictAliasOption => LoggingCommands.LogColorOption;

        internal static Option<bool> StrictFlagOption
        {
            get => LoggingCommands.LogRotateOption;
            set => LoggingCommands.LogRotateOption = value;
        }

        internal static class ScopeDefaultProvider
        {
            /// <summary>
            /// Supplies "all" as the default text. That string parses to ScopeChoice.All.
            /// </summary>
            internal static string Invoke(ArgumentResult _)
            {
                return "all";
            }
        }

        internal static class ScopeValidator
        {
            /// <summary>
            /// Zero tokens passes, so the default applies. A single token must be accepted by
            /// ScopeChoice.TryParse, and more than one token is always an error.
            /// </summary>
            internal static void Invoke(OptionResult result)
            {
                switch (result.Tokens.Count)
                {
                    case 0:
                        return;
                    case 1:
                        if (ScopeChoice.TryParse(result.Tokens[0].Value) == null)
                        {
                            result.AddError("Unknown scope (use: all, symbol-index, code-graph, insights, usages, diagnostics, provenance)");
                        }
                        return;
                    default:
                        result.AddError("Unexpected multiple tokens for scope");
                        return;
                }
            }
        }

        internal static class AcceptAnyArgument
        {
            /// <summary>
            /// Accepts any argument value without checks.
            /// </summary>
            internal static bool Invoke(ArgumentResult _)
            {
                return true;
            }
        }

        internal static class CommandHandler
        {
            /// <summary>
            /// Reads every value from the parse result, resolves the insights selection, then hands
            /// off to runAsync. The cancellation token parameter is not read here.
            /// </summary>
            internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
            {
                string inputPath = parseResult.GetValue(WorkspaceArgument);
                string outputArg = parseResult.GetValue(OutputDirArgument);
                FSharpOption<ScopeChoice> parsedScope = ScopeChoice.TryParse(parseResult.GetValue(ScopeOption));
                // Falls back to All when the scope text does not parse.
                ScopeChoice scope = parsedScope != null ? parsedScope.Value : ScopeChoice.All;
                string logFile = parseResult.GetValue(LogFileOption);
                LogEventLevel logLevel = parseResult.GetValue(LogLevelOption);
                // The logger is created from the log file and level options before anything else
                // that logs.
                ILogger logger = Common.createLogger(logFile, logLevel);
                string[] objectRawTokens = parseResult.GetValue(InsightsObjectOption);
                bool insightsAll = parseResult.GetValue(InsightsAllOption);
                bool insightsTransitive = parseResult.GetValue(StrictOption);

                // Choose keeps only tokens that parse. Malformed tokens are dropped here without a
                // message, so ["Table:Orders", "bad"] gives one request.
                Runner.InsightsObjectRequest[] parsedObjects =
                    objectRawTokens == null
                        ? Array.Empty<Runner.InsightsObjectRequest>()
                        : ArrayModule.Choose<string, Runner.InsightsObjectRequest>(InsightsObjectParser.Instance, objectRawTokens);

                Runner.InsightsScope insightsScope;
                // With --insights-all and no valid objects, the whole insights scope is used. If
                // any parsed object is also present, the process exits with -1 right away.
                if (insightsAll)
                {
                    if (parsedObjects.Length == 0)
                    {
                        insightsScope = Runner.InsightsScope.All;
                    }
                    else
                    {
                        Console.Error.WriteLine("--insights-all and --insights-object are mutually exclusive.");
                        Environment.Exit(-1);
                        return Task.FromResult(-1);
                    }
                }
                else
                {
                    // Without --insights-all the scope is always a filter, possibly over an empty
                    // array, and the transitive flag comes from StrictOption.
                    insightsScope = Runner.InsightsScope.NewFilter(parsedObjects, insightsTransitive);
                }

                // A missing usage-target option becomes an empty array, so the runner never
                // receives null here.
                string[] usageTargets = parseResult.GetValue(UsageTargetOption) ?? Array.Empty<string>();

                return runAsync(inputPath, outputArg, scope, insightsScope, usageTargets, logger);
            }
        }

        /// <summary>
        /// An F# function object, so ArrayModule.Choose can call tryParseInsightsObject directly.
        /// The single shared Instance holds no state.
        /// </summary>
        internal sealed class InsightsObjectParser : FSharpFunc<string, FSharpOption<Runner.InsightsObjectRequest>>
        {
            internal static readonly InsightsObjectParser Instance = new InsightsObjectParser();

            internal InsightsObjectParser()
            {
            }

            /// <summary>
            /// A successful parse becomes Some. An error becomes null (None), and the error text is
            /// discarded.
            /// </summary>
            public override FSharpOption<Runner.InsightsObjectRequest> Invoke(string t)
            {
                FSharpResult<Runner.InsightsObjectRequest, string> parsed = tryParseInsightsObject(t);
                if (parsed.IsOk)
                {
                    return FSharpOption<Runner.InsightsObjectRequest>.Some(parsed.ResultValue);
                }

                return null;
            }
        }
    }
}
