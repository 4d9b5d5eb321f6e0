/*
 * Records source lines as entries whose offsets are relative to a given start, and supplies the
 * closures a TextQuery hands to its free-text search pipeline. Each closure class holds one
 * TextQuery and writes to its fields: candidate sets, progress totals and increments under a
 * progress lock, and found links pushed to its subject under a subject lock. PipelineStarter runs
 * the pipeline with a predicate that calls the query's pattern check. It then ends the subject by
 * completing it after success or cancellation, or by signalling any other error, and disposes it
 * in every case.
 */
namespace Analysis
{
    using System;
    using System.Collections.Immutable;

    static class LineSplitter
    {
        /// <summary>
        /// Adds one line to the builder and stores its start as an offset from start, not from the
        /// beginning of source. Example: start 10, lineStart 15 and lineStop 20 give an entry with
        /// offset 5 and the five characters from index 15. The character at lineStop is not part of
        /// the text.
        /// </summary>
        internal static void AddSourceLine(string source, int start, ImmutableArray<Vallavan.Services.WorkspaceQuery.SourceCodeLine>.Builder lines, int lineStart, int lineStop)
        {
            // An empty span is a blank line and still adds an entry; only reversed spans add none.
            if (lineStop >= lineStart)
            {
                lines.Add(new Vallavan.Services.WorkspaceQuery.SourceCodeLine(lineStart - start, source.Substring(lineStart, lineStop - lineStart)));
            }
        }
    }
}

namespace Telemetry
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using System.Reactive.Subjects;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Core;
    using Vallavan.Basis;
    using Vallavan.Workspace;
    using Vallavan.Services.WorkspaceQuery;

    /// <summary>
    /// Holds process-wide limits and counters, plus closure classes that expose a TextQuery's
    /// state-changing operations as F# functions.
    /// </summary>
    static class TextQueryRuntime
    {
        /// <summary>
        /// Twice the processor count, so 8 processors give 16.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int ConcurrencyLimit = Environment.ProcessorCount * 2;

        /// <summary>
        /// One third of the processor count by integer division, but never below 1. Eight
        /// processors give 2, and 1 or 2 processors give 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int PartitionWidth = Environment.ProcessorCount < 3 ? 1 : Environment.ProcessorCount / 3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int ActiveWorkers = 0;

        /// <summary>
        /// Runs once, before this type is first used. It resets TextQuery's instance count and
        /// stores the sequence counter's starting value with a volatile write, which publishes the
        /// store to other threads.
        /// </summary>
        static TextQueryRuntime()
        {
            TextQuery.instanceCount = 0;
            Volatile.Write(ref TextQuery.sequenceCounter, 3);
        }

        [System.Serializable]
        internal sealed class CandidateStateSetter : FSharpFunc<Tuple<IImmutableSet<int>, IImmutableList<int>, IImmutableSet<CompilationUnitInfo>>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TextQuery @this;

            /// <summary>
            /// Unpacks the tuple and replaces the query's candidate set, its sorted candidate list
            /// and its compilation units in a single call.
            /// </summary>
            public override Unit Invoke(Tuple<IImmutableSet<int>, IImmutableList<int>, IImmutableSet<CompilationUnitInfo>> tupledArg)
            {
                var objective = tupledArg.Item1;
                var bestObjective = tupledArg.Item2;
                var bestCandidate = tupledArg.Item3;
                this.@this.candidateObjects = objective;
                this.@this.sortedCandidateObjects = bestObjective;
                this.@this.compilationUnits = bestCandidate;
                // F# represents the Unit value as null, so each Invoke that returns Unit returns
                // null.
                return null;
            }
        }

        [System.Serializable]
        internal sealed class ProgressTotalSetter : FSharpFunc<uint, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TextQuery @this;

            public Lock progressLock;

            /// <summary>
            /// Replaces progress with the result of WithTotal while holding the given lock, so this
            /// read and write do not interleave with other holders of that lock.
            /// </summary>
            public override Unit Invoke(uint total)
            {
                var data = progressLock.EnterScope();
                try
                {
                    this.@this.progress = this.@this.progress.WithTotal(total);
                }
                finally
                {
                    // Disposing the scope releases the lock, and the finally block releases it
                    // even if WithTotal throws.
                    data.Dispose();
                }

                return null;
            }
        }

        [System.Serializable]
        internal sealed class ProgressIncrementer : FSharpFunc<uint, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TextQuery @this;

            public Lock progressLock;

            /// <summary>
            /// Does the same locked read-modify-write as ProgressTotalSetter but adds n through
            /// IncrementBy. Without the lock, two concurrent increments could both read the old
            /// progress, and one of them would be lost.
            /// </summary>
            public override Unit Invoke(uint n)
            {
                var data = progressLock.EnterScope();
                try
                {
                    this.@this.progress = this.@this.progress.IncrementBy(n);
                }
                finally
                {
                    data.Dispose();
                }

                return null;
            }
        }

        [System.Serializable]
        internal sealed class LinkPublisher : FSharpFunc<Vallavan.Semantics.Link, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TextQuery @this;

            public Lock subjectLock;

            /// <summary>
            /// Pushes each link to the query's subject under the given lock. Rx observers expect
            /// notifications one at a time, and the lock stops concurrent workers from calling
            /// OnNext at the same moment.
            /// </summary>
            public override Unit Invoke(Vallavan.Semantics.Link link)
            {
                var data = subjectLock.EnterScope();
                try
                {
                    this.@this.subject.OnNext(link);
                }
                finally
                {
                    data.Dispose();
                }

                return null;
            }
        }

        [System.Serializable]
        internal sealed class PipelineStarter : FSharpFunc<Unit, Task<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TextQuery @this;

            public string descriptor;

            public Lock subjectLock;

            public TextQueryProgressSink sink;

            /// <summary>
            /// Runs the search pipeline to its end and then ends the subject once. It calls
            /// OnCompleted after success or cancellation and OnError after any other exception, and
            /// the outer finally disposes the subject in all cases.
            /// </summary>
            public override async Task<Unit> Invoke(Unit unitVar)
            {
                this.@this.options.ell.Debug("{descriptor:l} Starting free-text-search pipeline", descriptor);
                try
                {
                    try
                    {
                        // The predicate forwards each candidate string to the query's
                        // isPatternMatch. Because runAsync is awaited, the subject is not
                        // completed until the pipeline has finished or thrown.
                        await TextQueryPipeline.runAsync(this.@this.options, sink, descriptor, new PatternMatchPredicate { @this = this.@this }.Invoke, this.@this.state, this.@this.options.elk);
                        FSharpFunc<Unit, Unit> completer = new SubjectCompleter(this.@this.subject);
                        // Completion takes the same subject lock as publishing, so it does not
                        // overlap an OnNext made under that lock.
                        Lock.Scope scope = subjectLock.EnterScope();
                        try
                        {
                            completer.Invoke(null);
                        }
                        finally
                        {
                            scope.Dispose();
                        }
                        this.@this.options.ell.Debug("{descriptor:l} pipeline completed", descriptor);
                    }
                    catch (Exception exception)
                    {
                        // Cancellation counts as a normal end: subscribers see OnCompleted rather
                        // than an error. The exception is not rethrown, so the returned task
                        // completes successfully.
                        if (exception is OperationCanceledException)
                        {
                            FSharpFunc<Unit, Unit> cancelCompleter = new CancelSubjectCompleter(this.@this.subject);
                            Lock.Scope scope = subjectLock.EnterScope();
                            try
                            {
                                cancelCompleter.Invoke(null);
                            }
                            finally
                            {
                                scope.Dispose();
                            }
                            this.@this.options.ell.Debug("{descriptor:l} pipeline canceled", descriptor);
                        }
                        else
                        {
                            // Any other failure reaches subscribers as OnError, under the subject
                            // lock, before it is logged.
                            Lock.Scope scope = subjectLock.EnterScope();
                            try
                            {
                                this.@this.subject.OnError(exception);
                            }
                            finally
                            {
                                scope.Dispose();
                            }
                            Typex_ILogger.LogErrorSafely(this.@this.options.ell, exception, "{descriptor:l} pipeline failed", new object[] { descriptor });
                            // Rethrows the original exception with its stack trace kept, so the
                            // caller's task faults. The outer finally still disposes the subject
                            // as the exception leaves.
                            ExceptionDispatchInfo.Capture(exception).Throw();
                        }
                    }
                }
                finally
                {
                    ((IDisposable)this.@this.subject).Dispose();
                }

                return null;
            }
        }

        [System.Serializable]
        internal sealed class PatternMatchPredicate : FSharpFunc<string, bool>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TextQuery @this;

            /// <summary>
            /// Lets the pipeline call the query's pattern check as an F# function of one string.
            /// </summary>
            public override bool Invoke(string candidate)
            {
                return this.@this.isPatternMatch(candidate);
            }
        }

        /// <summary>
        /// Wraps a subject so that its OnCompleted can run as an F# function while the caller holds
        /// the lock.
        /// </summary>
        [System.Serializable]
        internal sealed class SubjectCompleter : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Subject<Vallavan.Semantics.Link> objectArg;

            [DebuggerNonUserCode]
            internal SubjectCompleter(Subject<Vallavan.Semantics.Link> objectArg)
            {
                this.objectArg = objectArg;
            }

            public override Unit Invoke(Unit unitVar)
            {
                objectArg.OnCompleted();
                return null;
            }
        }

        /// <summary>
        /// Also completes the subject normally, rather than with an error; PipelineStarter uses it
        /// on the cancellation path.
        /// </summary>
        [System.Serializable]
        internal sealed class CancelSubjectCompleter : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Subject<Vallavan.Semantics.Link> objectArg;

            [DebuggerNonUserCode]
            internal CancelSubjectCompleter(Subject<Vallavan.Semantics.Link> objectArg)
            {
                this.objectArg = objectArg;
            }

            public override Unit Invoke(Unit unitVar)
            {
                objectArg.OnCompleted();
                return null;
            }
        }
    }
}
