/*
 * Holds the data types for a regex line search across a workspace: three immutable result blocks,
 * the search options, an internal bundle of progress callbacks, and the TextQuery object that runs
 * the search and reports on it. TextQuery keeps the options and a compiled line regex. Its search
 * work sits behind a lazily created task, which starts the first time Start or Completion reads
 * it. Matches are pushed to subscribers as Link values through Results. Line and object counters
 * live in a shared state object and are read with Volatile.Read, so threads polling LineCount,
 * DroppedLineCount or RealizedLineCount see current values while the search is still running.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Text.Unicode;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using System.Threading;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// A result block that pairs a compilation unit and an integer object reference with one source
    /// fragment. It does not override Equals, so two instances with the same contents still compare
    /// as different objects.
    /// </summary>
    [Serializable]
    [NoEqualityAttribute]
    [NoComparisonAttribute]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TextQuerySourceCodeBlockInfo
    {
        internal readonly CompilationUnitInfo unitInfo;
        internal readonly int refId;
        internal readonly SourceCodeFragment fragment;
        public CompilationUnitInfo CompilationUnit => unitInfo;
        public int ObjectRef => refId;
        public SourceCodeFragment Source => fragment;
        /// <summary>
        /// Keeps every field and property of this type from being trimmed away. The
        /// reflection-based %+A formatting in ToString reads them at runtime.
        /// </summary>
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TextQuerySourceCodeBlockInfo))]
        public TextQuerySourceCodeBlockInfo(
            CompilationUnitInfo compilationUnit,
            int objectRef,
            SourceCodeFragment source)
        {
            unitInfo = compilationUnit;
            refId = objectRef;
            fragment = source;
        }
        /// <summary>
        /// Formats the record with FSharp.Core's "%+A" specifier, which also prints non-public
        /// members. The cost grows with the contents, so avoid calling it on hot paths.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TextQuerySourceCodeBlockInfo, string>>(
                new PrintfFormat<FSharpFunc<TextQuerySourceCodeBlockInfo, string>, Unit, string, string, TextQuerySourceCodeBlockInfo>("%+A"))
            .Invoke(this);
    }

    [Serializable]
    [NoEqualityAttribute]
    [NoComparisonAttribute]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TextQueryFlatLinksBlockInfo
    {
        internal readonly CompilationUnitInfo unitInfo;
        internal readonly int refId;
        internal readonly FSharpList<Link> linkList;
        /// <summary>
        /// Stored exactly as passed to the constructor. Nothing here derives it from linkList, so
        /// the producer is responsible for keeping the flag and the list consistent.
        /// </summary>
        internal readonly bool exhaustedFlag;
        public CompilationUnitInfo CompilationUnit => unitInfo;
        public int ObjectRef => refId;
        public FSharpList<Link> Links => linkList;
        public bool Exhausted => exhaustedFlag;
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TextQueryFlatLinksBlockInfo))]
        public TextQueryFlatLinksBlockInfo(
            CompilationUnitInfo compilationUnit,
            int objectRef,
            FSharpList<Link> links,
            bool exhausted)
        {
            unitInfo = compilationUnit;
            refId = objectRef;
            linkList = links;
            exhaustedFlag = exhausted;
        }
        /// <summary>
        /// Uses the same %+A formatting as the other blocks, so the whole link list is printed.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TextQueryFlatLinksBlockInfo, string>>(
                new PrintfFormat<FSharpFunc<TextQueryFlatLinksBlockInfo, string>, Unit, string, string, TextQueryFlatLinksBlockInfo>("%+A"))
            .Invoke(this);
    }

    [Serializable]
    [NoEqualityAttribute]
    [NoComparisonAttribute]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TextQueryObjectLinksBlockInfo
    {
        internal readonly CompilationUnitInfo unitInfo;
        internal readonly int refId;
        /// <summary>
        /// In FSharp.Core, None is represented as null. A block with no object therefore has a null
        /// Object, so test it with FSharpOption.get_IsSome rather than dereferencing it.
        /// </summary>
        internal readonly FSharpOption<AlObject> objectOption;
        internal readonly FSharpList<Link> linkList;
        public CompilationUnitInfo CompilationUnit => unitInfo;
        public int ObjectRef => refId;
        public FSharpOption<AlObject> Object => objectOption;
        public FSharpList<Link> Links => linkList;
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TextQueryObjectLinksBlockInfo))]
        public TextQueryObjectLinksBlockInfo(
            CompilationUnitInfo compilationUnit,
            int objectRef,
            FSharpOption<AlObject> @object,
            FSharpList<Link> links)
        {
            unitInfo = compilationUnit;
            refId = objectRef;
            objectOption = @object;
            linkList = links;
        }
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TextQueryObjectLinksBlockInfo, string>>(
                new PrintfFormat<FSharpFunc<TextQueryObjectLinksBlockInfo, string>, Unit, string, string, TextQueryObjectLinksBlockInfo>("%+A"))
            .Invoke(this);
    }

    [Serializable]
    [NoEqualityAttribute]
    [NoComparisonAttribute]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class TextQueryOptions
    {
        /// <summary>
        /// The index that supplies the objects the search can scan.
        /// </summary>
        internal readonly WorkspaceSymbolIndex symbolIndex;
        /// <summary>
        /// The line pattern text. The matching itself goes through TextQuery.linePatternRegex,
        /// which isPatternMatch calls.
        /// </summary>
        internal readonly string pattern;
        internal readonly bool caseSensitive;
        /// <summary>
        /// A predicate over integer object references, the same kind of value carried in ObjectRef
        /// on the result blocks.
        /// </summary>
        internal readonly FSharpFunc<int, bool> scopeFilter;
        /// <summary>
        /// The cap on realized lines. TextQuery.DroppedLineCount and RealizedLineCount both compare
        /// the running line count against this value.
        /// </summary>
        internal readonly int maxLines;
        internal readonly CancellationToken cancelToken;
        internal readonly Serilog.ILogger diagLogger;
        public WorkspaceSymbolIndex Symbols => symbolIndex;
        public string LinePattern => pattern;
        public bool IsCaseSensitive => caseSensitive;
        public FSharpFunc<int, bool> ObjectScope => scopeFilter;
        public int MaxLineCount => maxLines;
        public CancellationToken CancellationToken => cancelToken;
        public Serilog.ILogger Logger => diagLogger;
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TextQueryOptions))]
        public TextQueryOptions(
            WorkspaceSymbolIndex symbols,
            string linePattern,
            bool isCaseSensitive,
            FSharpFunc<int, bool> objectScope,
            int maxLineCount,
            CancellationToken cancellationToken,
            Serilog.ILogger logger)
        {
            symbolIndex = symbols;
            pattern = linePattern;
            caseSensitive = isCaseSensitive;
            scopeFilter = objectScope;
            maxLines = maxLineCount;
            cancelToken = cancellationToken;
            diagLogger = logger;
        }
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TextQueryOptions, string>>(
                new PrintfFormat<FSharpFunc<TextQueryOptions, string>, Unit, string, string, TextQueryOptions>("%+A"))
            .Invoke(this);
    }

    /// <summary>
    /// An internal set of callbacks for reporting progress; each one returns Unit, so they exist
    /// only for their side effects.
    /// </summary>
    [Serializable]
    [NoEqualityAttribute]
    [NoComparisonAttribute]
    [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
    internal sealed class TextQueryProgressSink
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<Tuple<IImmutableSet<int>, IImmutableList<int>, IImmutableSet<CompilationUnitInfo>>, Unit> setCandidatesFn;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<uint, Unit> setTotalFn;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<uint, Unit> incrementFn;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<Link, Unit> emitLinkFn;
        internal FSharpFunc<Tuple<IImmutableSet<int>, IImmutableList<int>, IImmutableSet<CompilationUnitInfo>>, Unit> SetCandidates => setCandidatesFn;
        internal FSharpFunc<uint, Unit> SetProgressTotal => setTotalFn;
        internal FSharpFunc<uint, Unit> IncrementProgressBy => incrementFn;
        internal FSharpFunc<Link, Unit> EmitLink => emitLinkFn;
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TextQueryProgressSink))]
        internal TextQueryProgressSink(
            FSharpFunc<Tuple<IImmutableSet<int>, IImmutableList<int>, IImmutableSet<CompilationUnitInfo>>, Unit> setCandidates,
            FSharpFunc<uint, Unit> setProgressTotal,
            FSharpFunc<uint, Unit> incrementProgressBy,
            FSharpFunc<Link, Unit> emitLink)
        {
            setCandidatesFn = setCandidates;
            setTotalFn = setProgressTotal;
            incrementFn = incrementProgressBy;
            emitLinkFn = emitLink;
        }
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TextQueryProgressSink, string>>(
                new PrintfFormat<FSharpFunc<TextQueryProgressSink, string>, Unit, string, string, TextQueryProgressSink>("%+A"))
            .Invoke(this);
    }

    [Serializable]
    [Sealed()]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed partial class TextQuery
    {
        /// <summary>
        /// Immutable configuration; the line cap and other settings are read from here throughout
        /// the class.
        /// </summary>
        internal readonly TextQueryOptions options;
        internal readonly Regex linePatternRegex;
        /// <summary>
        /// Static, so it is shared by every TextQuery in the process rather than kept per search.
        /// </summary>
        internal static int instanceCount;
        /// <summary>
        /// Not readonly, so it can be replaced after construction. Progress returns whichever
        /// instance is current at the time of the call.
        /// </summary>
        internal ProgressIndex progress;
        /// <summary>
        /// Holds the counters as fields so they can be passed by ref to Volatile.Read.
        /// </summary>
        internal readonly TextQueryState state;
        /// <summary>
        /// These three collections are immutable, but each field is reassigned on its own. A reader
        /// can therefore see a new candidate set together with an older sorted list or set of
        /// units.
        /// </summary>
        internal IImmutableSet<int> candidateObjects;
        internal IImmutableList<int> sortedCandidateObjects;
        internal IImmutableSet<CompilationUnitInfo> compilationUnits;
        /// <summary>
        /// Results exposes this subject. A Subject does not replay past items, so a subscriber only
        /// receives links emitted after it subscribes; subscribe before calling Start.
        /// </summary>
        internal readonly System.Reactive.Subjects.Subject<Link> subject;
        /// <summary>
        /// Creates the search task on the first read of Value. Start and Completion both read it,
        /// so whichever runs first begins the work.
        /// </summary>
        internal readonly Lazy<Task<Unit>> completion;
        /// <summary>
        /// Discards the task. Any failure or cancellation is only visible by awaiting Completion.
        /// </summary>
        public void Start()
        {
            Task<Unit> task = completion.Value;
        }
        public ProgressIndex Progress => progress;
        /// <summary>
        /// The total count of matching lines. It can exceed MaxLineCount, and the two properties
        /// below split it into lines kept and lines dropped.
        /// </summary>
        public int LineCount => Volatile.Read(ref state.LineCount);
        public int SearchedObjectCount => Volatile.Read(ref state.SearchedObjectCount);
        /// <summary>
        /// Returns the count above the cap. For example, a cap of 100 with 130 lines found gives
        /// 30; with 80 lines found it gives 0.
        /// </summary>
        public int DroppedLineCount
        {
            get
            {
                // Reads the counter once, so the comparison and the subtraction use the same value
                // even while another thread is still incrementing it.
                int lineCount = Volatile.Read(ref state.LineCount);
                if (lineCount <= options.MaxLineCount)
                {
                    return 0;
                }
                return lineCount - options.MaxLineCount;
            }
        }
        /// <summary>
        /// Returns the smaller of the line count and the cap. With a cap of 100, a count of 130
        /// gives 100 and a count of 40 gives 40. For any single read of the counter, this plus
        /// DroppedLineCount equals LineCount.
        /// </summary>
        public int RealizedLineCount
        {
            get
            {
                int lineCount = Volatile.Read(ref state.LineCount);
                int maxLineCount = options.MaxLineCount;
                if (!(lineCount >= maxLineCount))
                {
                    return lineCount;
                }
                return maxLineCount;
            }
        }
        public int MaxLineCount => options.MaxLineCount;
        public IImmutableSet<int> CandidateObjects => candidateObjects;
        public IImmutableList<int> SortedCandidateObjects => sortedCandidateObjects;
        public IImmutableSet<CompilationUnitInfo> CompilationUnits => compilationUnits;
        /// <summary>
        /// Reading this property also starts the search if Start has not been called yet.
        /// </summary>
        public Task Completion => completion.Value;
        public IObservable<Link> Results => subject;
        /// <summary>
        /// Matches against a span view of the string. A null candidate becomes an empty span rather
        /// than throwing an exception.
        /// </summary>
        internal bool isPatternMatch(string candidate) => linePatternRegex.IsMatch(candidate.AsSpan());
    }
}
