/*
 * Registers one report subcommand per enabled, implemented report kind and supplies the F# async
 * and printing helpers that report runs use. When a subcommand runs, its handler gets the shared
 * workspace argument and options. The async helpers run a computation, then a compensation, and
 * report the outcome through success, error or cancel callbacks. The error-row sequences turn a
 * map of symbol keys to exceptions into report rows, using a WorkspaceSymbolIndex to look up
 * module and object details for each key. LoadSymbolIndexFunc attaches the shared package cache
 * before the symbol index is loaded, and LoadedSymbolIndex returns the index and that cache handle
 * together.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.CommandLine;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using FileInfo = System.IO.FileInfo;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.License;
using Vallavan.Prism.Reporting;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Serilog;
using Serilog.Events;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.PrismCmd
{
    #nullable enable

    #region Vallavan.PrismCmd

    public static partial class Report
    {
        /// <summary>
        /// Starts the compensation and sends each way it can end (completion, exception,
        /// cancellation) to a handler object. Each handler also holds the earlier computation's
        /// result choice and all three callbacks, so the original outcome is still there to report
        /// however the compensation ends. The null final argument passes no cancellation token, so
        /// the compensation runs under F#'s default token.
        /// </summary>
        internal static void RunWithCompensation<TResult, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception => FSharpAsync.StartWithContinuations<Unit>(compensation, new Report.OnCompleteHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new Report.OnExceptionHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new Report.OnCancelHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);

        /// <summary>
        /// Returns a function object that takes the success, error and cancel continuations as one
        /// tuple. The ComputationRunner it builds keeps the computation, the compensation and the
        /// token, so nothing runs until those continuations are passed in.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> BuildCompensationContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, System.Threading.CancellationToken ct) => new Report.ComputationRunner(computation, compensation, ct);

        /// <summary>
        /// Delay defers building the report work until the returned async is started, so creating
        /// it reads no files and builds no index.
        /// </summary>
        internal static FSharpAsync<Unit> CreateGenerateReportAsync(GenerateReportOptions options, ILogger logger, string fileLockedMessage, WorkspaceSourceRef wsSrcRef, FileInfo outputFile) => DefaultAsyncBuilder.Delay<Unit>(new Report.BuildSymbolIndexAsync(options, logger, fileLockedMessage, wsSrcRef, outputFile));

        /// <summary>
        /// Runs when strict symbol indexing fails. Per-symbol parse errors go to the logger first,
        /// then a single failure summary goes to the console, and the dedicated exit code tells
        /// callers which stage failed.
        /// </summary>
        internal static PrismCmdExit HandleCompilationUnitParseError(ILogger logger, StrictSymbolIndexingException ex)
        {
            printParseErrors(ex.symbols, logger);
            PrismConsole.failure(new Report.StrictSymbolIndexingFailureWriter(ex));
            return PrismCmdExit.CompilationUnitParseError;
        }

        /// <summary>
        /// Graph translation failures are printed in two passes over the same symbols and graph
        /// index: syntax errors first, then name resolution errors. The console summary follows
        /// both passes.
        /// </summary>
        internal static PrismCmdExit HandleSyntaxGraphTranslationError(ILogger logger, StrictGraphTranslationException ex)
        {
            printSyntaxGraphTranslationErrors(ex.symbols, ex.graphIndex, logger);
            printNameResolutionGraphTranslationErrors(ex.symbols, ex.graphIndex, logger);
            PrismConsole.failure(new Report.StrictGraphTranslationFailureWriter(ex));
            return PrismCmdExit.GraphTranslationError;
        }

        /// <summary>
        /// Adds a subcommand to reportCmd only when the report is implemented and its feature is
        /// enabled; otherwise reportCmd is left unchanged. All report subcommands share the same
        /// argument and option instances, and the handler reads the parse result through those same
        /// instances.
        /// </summary>
        internal static void RegisterReportCommand(FSharpFunc<PrismFeature, bool> isEnabled, Command reportCmd, Argument<string> workspace, Option<string> outputFile, Option<string> logFile, Option<LogEventLevel> logLevel, Option<bool> isStrict, Option<bool> isSorted, ReportKind report)
        {
            if (isImplemented(report) && isEnabled.Invoke(report.Feature))
            {
                // The command is created with no description, and the report's display name is set
                // as its description on the next line.
                Command command = new Command(commandName(report), description: null);
                command.Description = report.Name;
                command.Arguments.Add(workspace);
                command.Options.Add(outputFile);
                command.Options.Add(logFile);
                command.Options.Add(logLevel);
                command.Options.Add(isStrict);
                // Only reports that support sorting get the sorted option. The handler still
                // receives the isSorted instance either way, but for other reports that option is
                // not part of the command.
                if (supportsSorted(report))
                {
                    command.Options.Add(isSorted);
                }
                // The action returns Task<int>; System.CommandLine uses that integer as the exit
                // code of the invocation.
                command.SetAction(new global::System.Func<System.CommandLine.ParseResult, System.Threading.CancellationToken, global::System.Threading.Tasks.Task<int>>(new Report.ReportCommandHandler(workspace, outputFile, logFile, logLevel, isStrict, isSorted, report).Invoke));
                reportCmd.Subcommands.Add(command);
            }
        }

        /// <summary>
        /// Writes one header line to standard error, with the stored integer and string placed at
        /// the %i and %s holes of the format.
        /// </summary>
        [Serializable]
        internal sealed class CompilationUnitParseErrorPrinter : FSharpFunc<Unit, Unit>
        {
            public int UnitIndex;
            public string UnitName;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CompilationUnitParseErrorPrinter(int unitIndex, string unitName)
            {
                this.UnitIndex = unitIndex;
                this.UnitName = unitName;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // The %P() markers are interpolation holes whose values come from the object
                // array, so the format takes no further arguments; the Line variant adds the
                // newline.
                global::Microsoft.FSharp.Core.PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, global::System.Tuple<int, string>> format = new Microsoft.FSharp.Core.PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, global::System.Tuple<int, string>>("%i%P() compilation unit parse error%s%P():", new object[] { UnitIndex, UnitName }, null);
                return PrintfModule.PrintFormatLineToTextWriter<Unit>(global::System.Console.Error, format);
            }
        }

        [Serializable]
        internal sealed class SyntaxErrorMessage : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Maps integer symbol keys to the exception raised for each symbol; only the number of
            /// entries is printed.
            /// </summary>
            public FrozenDictionary<int, Exception> errors;
            public string SourceName;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SyntaxErrorMessage(FrozenDictionary<int, Exception> errors, string sourceName)
            {
                this.errors = errors;
                this.SourceName = sourceName;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // The printed number is errors.Count, so a map with 3 entries prints 3.
                global::Microsoft.FSharp.Core.PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, global::System.Tuple<int, string>> format = new Microsoft.FSharp.Core.PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, global::System.Tuple<int, string>>("%i%P() syntax graph translation error%s%P():", new object[] { errors.Count, SourceName }, null);
                return PrintfModule.PrintFormatLineToTextWriter<Unit>(global::System.Console.Error, format);
            }
        }

        /// <summary>
        /// A hand-written sequence state machine that yields one error row per entry in errors.
        /// State 0 means not started, 1 is set only between creating the enumerator and producing
        /// the first row, 2 means a row was just yielded, and 3 means finished. Rows come in the
        /// frozen dictionary's enumeration order, which is not sorted by key.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SyntaxErrorRows : GeneratedSequenceBase<ErrorRecord<string, Guid, string, string, string, string, ObjectType>>
        {
            /// <summary>
            /// Gives access by symbol key to module id, module metadata, object type and name for
            /// each row.
            /// </summary>
            public WorkspaceSymbolIndex symbols;
            public FrozenDictionary<int, Exception> errors;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<KeyValuePair<int, Exception>>? enumerator;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int State;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public ErrorRecord<string, Guid, string, string, string, string, ObjectType>? current;

            /// <summary>
            /// GetFreshEnumerator passes a null enumerator, state 0 and no current row, so each
            /// enumeration starts from nothing.
            /// </summary>
            public SyntaxErrorRows(WorkspaceSymbolIndex symbols, FrozenDictionary<int, Exception> errors, IEnumerator<KeyValuePair<int, Exception>>? enumerator, int state, ErrorRecord<string, Guid, string, string, string, string, ObjectType>? current)
            {
                this.symbols = symbols;
                this.errors = errors;
                this.enumerator = enumerator;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 when current holds a new row and 0 at the end. It never returns 2, so next
            /// is never assigned.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<ErrorRecord<string, Guid, string, string, string, string, ObjectType>> next)
            {
                // Once finished, repeated calls keep returning 0 without touching the enumerator.
                if (this.State == 3)
                {
                    this.current = null;
                    return 0;
                }
                // A call that starts in state 1 skips the move and goes straight to the
                // end-of-sequence cleanup.
                if (this.State != 1)
                {
                    if (this.State != 2)
                    {
                        // The enumerator is created lazily, so a fresh copy does no work until the
                        // first row is pulled.
                        this.enumerator = ((IEnumerable<KeyValuePair<int, Exception>>)errors).GetEnumerator();
                        this.State = 1;
                    }
                    if (this.enumerator!.MoveNext())
                    {
                        KeyValuePair<int, Exception> entry = this.enumerator.Current;
                        int key = entry.Key;
                        // Every lookup uses the entry's key; the state becomes 2 only after the
                        // module id and module are found.
                        Guid moduleId = symbols.ModuleId(key);
                        Module module = symbols.Module(key);
                        this.State = 2;
                        string publisher = module.Publisher;
                        string name = module.Name;
                        string version = module.Version;
                        ObjectType objectType = symbols.Object(key).ObjectType;
                        string symbolName = symbols.Name(key);
                        // The exception message goes through cropErrorString with 50 as its first
                        // argument before it is stored as the row's message field.
                        this.current = new ErrorRecord<string, Guid, string, string, string, string, ObjectType>(Report.cropErrorString(50, entry.Value.Message), moduleId, name, publisher, version, symbolName, objectType);
                        return 1;
                    }
                }
                // Reached when MoveNext returns false or on entry in state 1. The enumerator is
                // disposed and cleared, so later calls hit the state-3 check.
                this.State = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<int, Exception>>>(this.enumerator!);
                this.enumerator = null;
                this.State = 3;
                this.current = null;
                return 0;
            }

            /// <summary>
            /// Closes early-abandoned enumeration. From state 0 there is no enumerator, so it only
            /// marks the sequence finished. Otherwise the state is set to 3 before Dispose, so the
            /// loop ends even if Dispose throws. A captured exception is rethrown only after the
            /// loop.
            /// </summary>
            public override void Close()
            {
                Exception? error = null;
                while (this.State != 3)
                {
                    try
                    {
                        if (this.State != 0)
                        {
                            this.State = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<int, Exception>>>(this.enumerator!);
                        }
                        this.State = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        // A RuntimeWrappedException is unwrapped, so the rethrown value is the
                        // object that was originally thrown.
                        object unwrapped = ex is RuntimeWrappedException wrapped ? wrapped.WrappedException : ex;
                        error = (Exception)unwrapped;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only in states 1 and 2, the states in which an enumerator may still be open and
            /// Close has work to do.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.State)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            /// <summary>
            /// Holds the row produced by the last call that returned 1. It is null before the first
            /// row and after the end.
            /// </summary>
            public override ErrorRecord<string, Guid, string, string, string, string, ObjectType> LastGenerated
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get => this.current!;
            }

            /// <summary>
            /// Each new copy shares symbols and errors but has its own enumerator and state, so
            /// several enumerations can run independently.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override IEnumerator<ErrorRecord<string, Guid, string, string, string, string, ObjectType>> GetFreshEnumerator() => new Report.SyntaxErrorRows(symbols, errors, null, 0, null);
        }

        /// <summary>
        /// Same as SyntaxErrorMessage, but with name resolution wording; the printed number is the
        /// entry count of errors.
        /// </summary>
        [Serializable]
        internal sealed class NameResolutionErrorMessage : FSharpFunc<Unit, Unit>
        {
            public FrozenDictionary<int, Exception> errors;
            public string SourceName;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NameResolutionErrorMessage(FrozenDictionary<int, Exception> errors, string sourceName)
            {
                this.errors = errors;
                this.SourceName = sourceName;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                global::Microsoft.FSharp.Core.PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, global::System.Tuple<int, string>> format = new Microsoft.FSharp.Core.PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, global::System.Tuple<int, string>>("%i%P() name resolution graph translation error%s%P():", new object[] { errors.Count, SourceName }, null);
                return PrintfModule.PrintFormatLineToTextWriter<Unit>(global::System.Console.Error, format);
            }
        }

        /// <summary>
        /// Same state machine as SyntaxErrorRows: states 0, 1, 2 and 3 with the same meanings, and
        /// one cropped error row per entry. Here it runs over the name resolution error map.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NameResolutionErrorRows : GeneratedSequenceBase<ErrorRecord<string, Guid, string, string, string, string, ObjectType>>
        {
            public WorkspaceSymbolIndex symbols;
            public FrozenDictionary<int, Exception> errors;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<KeyValuePair<int, Exception>>? enumerator;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int State;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public ErrorRecord<string, Guid, string, string, string, string, ObjectType>? current;

            public NameResolutionErrorRows(WorkspaceSymbolIndex symbols, FrozenDictionary<int, Exception> errors, IEnumerator<KeyValuePair<int, Exception>>? enumerator, int state, ErrorRecord<string, Guid, string, string, string, string, ObjectType>? current)
            {
                this.symbols = symbols;
                this.errors = errors;
                this.enumerator = enumerator;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 with a row in current or 0 at the end; next is never assigned.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<ErrorRecord<string, Guid, string, string, string, string, ObjectType>> next)
            {
                if (this.State == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.State != 1)
                {
                    if (this.State != 2)
                    {
                        // Created on first use only; a copy in state 0 has no enumerator yet.
                        this.enumerator = ((IEnumerable<KeyValuePair<int, Exception>>)errors).GetEnumerator();
                        this.State = 1;
                    }
                    if (this.enumerator!.MoveNext())
                    {
                        KeyValuePair<int, Exception> entry = this.enumerator.Current;
                        int key = entry.Key;
                        Guid moduleId = symbols.ModuleId(key);
                        Module module = symbols.Module(key);
                        // State 2 is set only after the module id and module lookups for the key
                        // have returned.
                        this.State = 2;
                        string publisher = module.Publisher;
                        string name = module.Name;
                        string version = module.Version;
                        ObjectType objectType = symbols.Object(key).ObjectType;
                        string symbolName = symbols.Name(key);
                        // Uses the same 50 argument to cropErrorString as the syntax rows, so both
                        // error tables are built the same way.
                        this.current = new ErrorRecord<string, Guid, string, string, string, string, ObjectType>(Report.cropErrorString(50, entry.Value.Message), moduleId, name, publisher, version, symbolName, objectType);
                        return 1;
                    }
                }
                // End of sequence: the enumerator is disposed and cleared, and every later call
                // returns 0 at once.
                this.State = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<int, Exception>>>(this.enumerator!);
                this.enumerator = null;
                this.State = 3;
                this.current = null;
                return 0;
            }

            /// <summary>
            /// Sets state 3 before disposing, so one pass of the loop always ends it. An exception
            /// from Dispose is kept and rethrown after the loop.
            /// </summary>
            public override void Close()
            {
                Exception? error = null;
                while (this.State != 3)
                {
                    try
                    {
                        if (this.State != 0)
                        {
                            this.State = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<int, Exception>>>(this.enumerator!);
                        }
                        this.State = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        object unwrapped = ex is RuntimeWrappedException wrapped ? wrapped.WrappedException : ex;
                        error = (Exception)unwrapped;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// Tells the sequence base class that Close must run only while an enumerator may be
            /// open (states 1 and 2).
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.State)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            public override ErrorRecord<string, Guid, string, string, string, string, ObjectType> LastGenerated
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get => this.current!;
            }

            /// <summary>
            /// Starts a new, independent enumeration over the same symbols and error map.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override IEnumerator<ErrorRecord<string, Guid, string, string, string, string, ObjectType>> GetFreshEnumerator() => new Report.NameResolutionErrorRows(symbols, errors, null, 0, null);
        }

        /// <summary>
        /// Pairs a loaded symbol index with the package cache handle attached for it, with
        /// structural equality and hashing over both fields. Disposing it asynchronously completes
        /// at once and does nothing with the cache handle.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class LoadedSymbolIndex : IEquatable<LoadedSymbolIndex>, System.Collections.IStructuralEquatable, IAsyncDisposable
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal WorkspaceSymbolIndex symbolIndex;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal SharedPackageCacheHandle packageCache;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public WorkspaceSymbolIndex SymbolIndex
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get => symbolIndex;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public SharedPackageCacheHandle PackageCache
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get => packageCache;
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadedSymbolIndex))]
            public LoadedSymbolIndex(WorkspaceSymbolIndex symbolIndex, SharedPackageCacheHandle packageCache)
            {
                this.symbolIndex = symbolIndex;
                this.packageCache = packageCache;
            }

            /// <summary>
            /// Formats the whole record with F#'s %+A structured printer, field names included.
            /// </summary>
            public override string ToString() => PrintFormatToString<FSharpFunc<LoadedSymbolIndex, string>>(new PrintfFormat<FSharpFunc<LoadedSymbolIndex, string>, Unit, string, string, LoadedSymbolIndex>("%+A")).Invoke(this);

            /// <summary>
            /// Mixes the package cache hash first, then the symbol index hash, into h. Since h
            /// starts at 0, the first step gives -1640531527 plus the cache hash; the second step
            /// adds the constant, the index hash and h's shifted values.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int h = 0;
                    h = -1640531527 + (packageCache.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                    h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<WorkspaceSymbolIndex>(comp, symbolIndex) + ((h << 6) + (h >> 2)));
                    return h;
                }
                return 0;
            }

            /// <summary>
            /// Uses F#'s generic equality comparer, so the result matches the comparer-taking
            /// overload run with that comparer.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Compares the symbol index first and the cache handle only if the indexes match under
            /// comp. A null argument gives false.
            /// </summary>
            public bool Equals(LoadedSymbolIndex obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<WorkspaceSymbolIndex>(comp, symbolIndex, obj.symbolIndex))
                        {
                            SharedPackageCacheHandle x = packageCache;
                            SharedPackageCacheHandle y = obj.packageCache;
                            return x.Equals((object)y, comp);
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Anything that is not a LoadedSymbolIndex, null included, compares unequal.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (obj is LoadedSymbolIndex)
                {
                    LoadedSymbolIndex y = (LoadedSymbolIndex)obj;
                    return Equals(y, comp);
                }
                return false;
            }

            /// <summary>
            /// Completes synchronously and releases nothing; whoever attached the cache handle
            /// stays responsible for it.
            /// </summary>
            ValueTask IAsyncDisposable.DisposeAsync() => ValueTask.CompletedTask;

            /// <summary>
            /// Uses F#'s equivalence-relation equality for the symbol index, in which NaN equals
            /// NaN, and then the handle's own Equals.
            /// </summary>
            public bool Equals(LoadedSymbolIndex obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<WorkspaceSymbolIndex>(symbolIndex, obj.symbolIndex))
                        {
                            return packageCache.Equals(obj.packageCache);
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            public sealed override bool Equals(object obj)
            {
                if (obj is LoadedSymbolIndex)
                {
                    LoadedSymbolIndex y = (LoadedSymbolIndex)obj;
                    return Equals(y);
                }
                return false;
            }
        }

        /// <summary>
        /// Once invoked, works out the package cache root, attaches the shared cache and builds the
        /// agent-start async. Both the handle and that async go to LoadSymbolIndexActivation, which
        /// produces the LoadedSymbolIndex. The attach happens at Invoke time, not when the returned
        /// async runs.
        /// </summary>
        [Serializable]
        internal sealed class LoadSymbolIndexFunc : FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>>
        {
            public WorkspaceSourceRef sourceRef;
            public ILogger logger;
            public bool isStrict;
            /// <summary>
            /// None means the root comes from SharedPackageCache.resolveDefaultRoot.
            /// </summary>
            public FSharpOption<FilePath> packageCachePathOverride;
            public FSharpFunc<double, Unit> onProgress;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LoadSymbolIndexFunc(WorkspaceSourceRef sourceRef, ILogger logger, bool isStrict, FSharpOption<FilePath> packageCachePathOverride, FSharpFunc<double, Unit> onProgress)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.isStrict = isStrict;
                this.packageCachePathOverride = packageCachePathOverride;
                this.onProgress = onProgress;
            }

            public override FSharpAsync<LoadedSymbolIndex> Invoke(Unit unitVar)
            {
                // An explicit path always pairs with false: Some p gives (p, false). Only the
                // default root can enable program-derived cache eviction.
                Tuple<FilePath, bool> tuple = packageCachePathOverride == null ? SharedPackageCache.resolveDefaultRoot(logger) : new Tuple<FilePath, bool>(packageCachePathOverride.Value, false);
                bool programDerivedCacheEviction = tuple.Item2;
                FilePath packageCacheRoot = tuple.Item1;
                // The cache is attached in asynchronous mode with the resolved root, the eviction
                // flag and the logger.
                SharedPackageCacheHandle cacheHandle = SharedPackageCache.attach(new SharedPackageCacheOptions(packageCacheRoot, programDerivedCacheEviction, Synchronicity.Asynchronous, logger));
                // This only builds the agent-start async; the activation receives it and decides
                // when it runs.
                FSharpAsync<Unit> agentStart = cacheHandle.Agent.StartAsync();
                return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new Report.LoadSymbolIndexActivation(sourceRef, logger, isStrict, onProgress, cacheHandle, agentStart));
            }
        }

        [Serializable]
        internal sealed partial class CacheExpiryStep : FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>>
        {
            /// <summary>
            /// Holds the loading inputs of LoadSymbolIndexFunc except the cache path override, plus
            /// the cache handle that is already attached, so later steps reuse that handle instead
            /// of attaching again.
            /// </summary>
            public WorkspaceSourceRef sourceRef;
            public ILogger logger;
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CacheExpiryStep(WorkspaceSourceRef sourceRef, ILogger logger, bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
            }
        }
    }

    #endregion
}
