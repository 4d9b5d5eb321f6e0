using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using Vallavan.Semantics;
using Vallavan.Workspace;
using Telemetry;

namespace Vallavan.Services.WorkspaceQuery
{
    public sealed partial class TextQuery
    {
        /// <summary>
        /// The file's static-initialisation marker: 3 once TextQueryRuntime has run and reset the
        /// instance count.
        /// </summary>
        internal static int sequenceCounter;

        /// <summary>
        /// A free-text search over the objects that options.ObjectScope admits: each source line
        /// matching LinePattern (a regular expression, ignoring case unless IsCaseSensitive) is
        /// published on Results once its context is resolved. Nothing runs until Start or
        /// Completion.
        /// </summary>
        public TextQuery(TextQueryOptions options)
        {
            if (Volatile.Read(ref sequenceCounter) < 3)
            {
                RuntimeHelpers.RunClassConstructor(typeof(TextQueryRuntime).TypeHandle);
            }
            this.options = options;
            var regexOptions = RegexOptions.CultureInvariant | (options.IsCaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
            linePatternRegex = new Regex(options.LinePattern, regexOptions);
            progress = ProgressIndex.Zero;
            state = new TextQueryState();
            candidateObjects = ImmutableHashSet<int>.Empty;
            sortedCandidateObjects = ImmutableList<int>.Empty;
            compilationUnits = ImmutableHashSet<CompilationUnitInfo>.Empty;
            subject = new System.Reactive.Subjects.Subject<Link>();
            string descriptor = InstanceDescriptor.simpleTypeDescriptor(typeof(TextQuery), Interlocked.Increment(ref instanceCount));
            var progressLock = new Lock();
            var subjectLock = new Lock();
            var sink = new TextQueryProgressSink(
                new TextQueryRuntime.CandidateStateSetter { @this = this },
                new TextQueryRuntime.ProgressTotalSetter { @this = this, progressLock = progressLock },
                new TextQueryRuntime.ProgressIncrementer { @this = this, progressLock = progressLock },
                new TextQueryRuntime.LinkPublisher { @this = this, subjectLock = subjectLock });
            var starter = new TextQueryRuntime.PipelineStarter { @this = this, descriptor = descriptor, subjectLock = subjectLock, sink = sink };
            completion = new Lazy<Task<Unit>>(() => starter.Invoke(null), LazyThreadSafetyMode.ExecutionAndPublication);
        }
    }

    public sealed partial class TextQueryOptions
    {
        internal Serilog.ILogger ell => diagLogger;
        internal CancellationToken elk => cancelToken;
    }
}
