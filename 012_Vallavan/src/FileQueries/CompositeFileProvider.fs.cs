/*
 * Lazy sequences and small function objects let a composite of file providers be queried as one
 * source. MappedFileSequence walks the provider list and yields every ValueSome from a mapping
 * such as FileExistsValueOption, TryGetFileInfoFunction or OpenReadStreamFunction.
 * ProximitySortedProvidersSequence puts the providers that hold a name first, then repeats the
 * ordering for each parent directory. UniqueFileNameSequence lists files and directories across
 * all providers without repeats, then descends into subdirectories. Each sequence is a resumable
 * state machine: GenerateNext returns 1 to yield current, 2 to hand over to the sequence placed in
 * next, and 0 when finished. Close disposes whatever enumerators the current state still holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Comparisons;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Linq;
using Vallavan.FileSystem;
using ITask = System.Threading.Tasks.Task;
using FileSystemInfo = Vallavan.FileSystem.FileSystemInfo;
namespace FileQueries
{
    internal static partial class ClosureHolder
    {
        /// <summary>
        /// Yields, in provider order, the value of every ValueSome the mapping returns, and skips
        /// ValueNone. Providers are mapped only as the consumer pulls, so a caller that stops after
        /// the first hit never invokes later providers. States: 0 not started, 1 enumerator open, 2
        /// just yielded, 3 finished.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MappedFileSequence<T> : GeneratedSequenceBase<T>
        {
            /// <summary>
            /// Per-provider function; ValueNone means this provider contributes nothing.
            /// </summary>
            public FSharpFunc<IFileProvider, FSharpValueOption<T>> mapping;

            /// <summary>
            /// Source list; GetFreshEnumerator reuses it, so every new enumeration restarts from
            /// the first provider.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<IFileProvider> items;

            /// <summary>
            /// Enumerator over items, created on the first GenerateNext and disposed and nulled
            /// when the walk ends.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<IFileProvider> @enum;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public T current;

            public MappedFileSequence(FSharpFunc<IFileProvider, FSharpValueOption<T>> mapping, IEnumerable<IFileProvider> items, IEnumerator<IFileProvider> @enum, int state, T current)
            {
                this.mapping = mapping;
                this.items = items;
                this.@enum = @enum;
                this.state = state;
                this.current = current;
            }

            public override int GenerateNext(ref IEnumerable<T> next)
            {
                // State 3 means finished, so later calls fall straight through to return 0 without
                // touching the disposed enumerator.
                if (state != 3)
                {
                    // iterate is computed before state 0 is turned into 1, so a fresh start still
                    // enters the loop.
                    bool iterate = state != 1;

                    if (state == 0)
                    {
                        @enum = items.GetEnumerator();
                        state = 1;
                    }

                    if (iterate)
                    {
                        while (@enum.MoveNext())
                        {
                            IFileProvider provider = @enum.Current;
                            FSharpValueOption<T> mapped = mapping.Invoke(provider);

                            // State 2 lets the next call resume this same while loop with the
                            // following provider.
                            if (mapped.IsSome)
                            {
                                state = 2;
                                this.current = mapped.Value;
                                return 1;
                            }
                        }
                    }

                    // State is set to 3 before Dispose, so if Dispose throws, Close sees the
                    // sequence as finished and does not dispose it again.
                    state = 3;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                    state = 3;
                }

                // Clearing current keeps the last yielded value from staying referenced after the
                // end.
                this.current = default;
                return 0;
            }

            public override void Close()
            {
                // Loops until state is 3. Each pass sets state 3 before disposing, so a throwing
                // Dispose ends the loop after one pass, and the caught exception is rethrown
                // afterwards.
                Exception error = null;

                while (state != 3)
                {
                    try
                    {
                        if (state != 0)
                        {
                            state = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        }

                        state = 3;
                        this.current = default;
                    }
                    catch (Exception caught)
                    {
                        // Objects thrown that do not derive from Exception arrive as
                        // RuntimeWrappedException; the wrapped object is what gets recorded.
                        Exception unwrapped = caught is RuntimeWrappedException r ? (Exception)r.WrappedException : caught;
                        error = unwrapped;
                    }
                }

                if (error is object)
                {
                    throw error;
                }
            }

            public override bool CheckClose
            {
                get
                {
                    // An enumerator is open only in states 1 and 2, so only then does the sequence
                    // need Close.
                    switch (state)
                    {
                        case 0:
                        case 3:
                            return false;
                        case 1:
                        case 2:
                            return true;
                    }

                    return true;
                }
            }

            [DebuggerNonUserCode]
            public override T LastGenerated
            {
                get
                {
                    return current;
                }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<T> GetFreshEnumerator()
            {
                // A fresh enumerator shares mapping and items but starts at state 0 with no
                // enumerator, so separate enumerations do not interfere.
                return new MappedFileSequence<T>(mapping, items, null, 0, default);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ProximitySortedProvidersSequence : GeneratedSequenceBase<IFileProvider>
        {
            /// <summary>
            /// Yields all providers ordered for fileName, then for its parent directory, and so on
            /// upward. States: 0 not started, 1 sorted enumerator open, 2 just yielded, 3 handed
            /// over to the parent's sequence, 4 finished. This field is the composite whose
            /// providers are sorted and whose providersSortedByProximity continues the walk.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CompositeFileProvider @this;

            /// <summary>
            /// Name being located; its Path also decides whether an upward step follows.
            /// </summary>
            public FileName fileName;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<IFileProvider> @enum;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IFileProvider current;

            public override int GenerateNext(ref IEnumerable<IFileProvider> next)
            {
                // States 3 and 4 need no work and fall through to return 0.
                if (state == 0 || state == 1 || state == 2)
                {
                    bool iterate = state != 1;

                    if (state == 0)
                    {
                        QueryBuilder query = ExtraTopLevelOperators.query;

                        // The query runs a for step over each provider, a descending sort on
                        // ExistsFileFilter's bool, and an identity select. This puts providers
                        // where Exists(fileName) is true ahead of the rest. For example, with
                        // providers [A, B] where only B has the file, the order is B, A.
                        @enum = query.Select(query.SortByDescending(query.For(new QuerySource<IFileProvider, IEnumerable>(this.@this.providers), SingletonProviderSelector.Instance), new ExistsFileFilter(fileName)), IdentityProviderSelector.Instance).Source.GetEnumerator();

                        state = 1;
                    }

                    if (iterate)
                    {
                        // The loop body returns at once, so each sorted provider is yielded once
                        // per directory level, and state 2 resumes here with the next one.
                        while (@enum.MoveNext())
                        {
                            IFileProvider provider = @enum.Current;
                            state = 2;
                            this.current = provider;
                            return 1;
                        }
                    }

                    // The sorted list is exhausted, so the enumerator is released before the walk
                    // moves up.
                    state = 4;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                    FilePath pathAbsolute = fileName.Path;
                    string pathText = pathAbsolute.item;
                    bool pathHasNoParent;

                    // Null text counts as having a parent and continues upward; only an empty path
                    // text ends the walk.
                    if (pathText != null)
                    {
                        pathHasNoParent = pathText.Length == 0;
                    }
                    else
                    {
                        pathHasNoParent = false;
                    }

                    // For a file under a/b, the providers are yielded for the file, then for the
                    // directory made from the parent of its path, and so on until a level whose
                    // path text is empty.
                    if (!pathHasNoParent)
                    {
                        state = 3;
                        var ch = this.@this;
                        var p = fileName.Path;

                        // Returning 2 with next set makes the enumeration continue with the
                        // parent's sequence in place of this one.
                        next = ch.providersSortedByProximity(FileName.NewDirectory(p.Parent));

                        return 2;
                    }
                }

                state = 4;
                this.current = null;
                return 0;
            }

            public override void Close()
            {
                Exception error = null;

                // The sorted enumerator is disposed only in states 1 and 2, where it is open;
                // reaching state 3 already released it.
                while (state != 4)
                {
                    try
                    {
                        if (state == 1 || state == 2)
                        {
                            state = 4;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        }

                        state = 4;
                        current = null;
                    }
                    catch (Exception caught)
                    {
                        Exception unwrapped = caught is RuntimeWrappedException r ? (Exception)r.WrappedException : caught;
                        error = unwrapped;
                    }
                }

                if (error is object)
                {
                    throw error;
                }
            }

            public override bool CheckClose
            {
                get
                {
                    // State 3 returns false because any enumerator still open now belongs to the
                    // parent's sequence, not to this one.
                    switch (state)
                    {
                        case 0:
                        case 4:
                            return false;
                        case 1:
                            return true;
                        case 2:
                            return true;
                        case 3:
                            return false;
                    }

                    return false;
                }
            }

            [DebuggerNonUserCode]
            public override IFileProvider LastGenerated
            {
                get
                {
                    return current;
                }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<IFileProvider> GetFreshEnumerator()
            {
                return new ProximitySortedProvidersSequence(@this, fileName, null, 0, null);
            }
        }

        /// <summary>
        /// Body of the query's for step: each provider becomes a one-element source, so the step
        /// passes the providers through in list order. One shared stateless instance serves every
        /// query.
        /// </summary>
        [Serializable]
        internal sealed class SingletonProviderSelector : FSharpFunc<IFileProvider, QuerySource<IFileProvider, object>>
        {
            [DebuggerNonUserCode]
            internal SingletonProviderSelector()
            {
            }

            public override QuerySource<IFileProvider, object> Invoke(IFileProvider provider)
            {
                return new QuerySource<IFileProvider, object>(SeqModule.Singleton(provider));
            }

            internal static readonly SingletonProviderSelector Instance = new SingletonProviderSelector();
        }

        /// <summary>
        /// Sort key for ProximitySortedProvidersSequence. It calls Exists once per provider being
        /// sorted, so each directory level costs one existence check per provider.
        /// </summary>
        [Serializable]
        internal sealed class ExistsFileFilter : FSharpFunc<IFileProvider, bool>
        {
            public FileName fileName;

            [DebuggerNonUserCode]
            internal ExistsFileFilter(FileName fileName)
            {
                this.fileName = fileName;
            }

            public override bool Invoke(IFileProvider provider)
            {
                return provider.Exists(fileName);
            }
        }

        /// <summary>
        /// Final select step of the query; each sorted provider passes through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IdentityProviderSelector : FSharpFunc<IFileProvider, IFileProvider>
        {
            [DebuggerNonUserCode]
            internal IdentityProviderSelector()
            {
            }

            public override IFileProvider Invoke(IFileProvider provider)
            {
                return provider;
            }

            internal static readonly IdentityProviderSelector Instance = new IdentityProviderSelector();
        }

        /// <summary>
        /// Asynchronous disposal for the composite. It puts the providers that implement
        /// IAsyncDisposable into an ad hoc cleanup and returns the task from ExecuteAsync.
        /// Providers without IAsyncDisposable are not included.
        /// </summary>
        [Serializable]
        internal sealed class AsyncDisposeProvidersFunction : FSharpFunc<Unit, ITask>
        {
            public CompositeFileProvider compositeProvider;

            [DebuggerNonUserCode]
            internal AsyncDisposeProvidersFunction(CompositeFileProvider compositeProvider)
            {
                this.compositeProvider = compositeProvider;
            }

            public override ITask Invoke(Unit unitVar0)
            {
                var cleanup = Vallavan.Basis.Cleanup.Dispose.AdHoc(null);
                FSharpList<IFileProvider> providers = compositeProvider.providers;

                // Choose keeps only the Some results of AsyncDisposableCast.
                return cleanup.AddAsyncDisposables<IAsyncDisposable>(SeqModule.Choose(AsyncDisposableCast.Instance, providers)).ExecuteAsync(null);
            }
        }

        /// <summary>
        /// Maps a provider to Some when it implements IAsyncDisposable.
        /// </summary>
        [Serializable]
        internal sealed class AsyncDisposableCast : FSharpFunc<IFileProvider, FSharpOption<IAsyncDisposable>>
        {
            [DebuggerNonUserCode]
            internal AsyncDisposableCast()
            {
            }

            public override FSharpOption<IAsyncDisposable> Invoke(IFileProvider p)
            {
                IAsyncDisposable a = p as IAsyncDisposable;

                if (a is object)
                {
                    IAsyncDisposable x = a;

                    return FSharpOption<IAsyncDisposable>.Some(x);
                }

                // null is how FSharpOption represents None, so Choose drops this provider.
                return null;
            }

            internal static readonly AsyncDisposableCast Instance = new AsyncDisposableCast();
        }

        /// <summary>
        /// True when a provider compares paths case-sensitively, tested with structural equality on
        /// PathComparison.
        /// </summary>
        [Serializable]
        internal sealed class CaseSensitiveComparisonFilter : FSharpFunc<IFileProvider, bool>
        {
            [DebuggerNonUserCode]
            internal CaseSensitiveComparisonFilter()
            {
            }

            public override bool Invoke(IFileProvider x)
            {
                PathComparison a = x.Comparison;
                PathComparison sensitive = PathComparison.CaseSensitive;

                return a.Equals(sensitive, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly CaseSensitiveComparisonFilter Instance = new CaseSensitiveComparisonFilter();
        }

        /// <summary>
        /// Projects each provider to its Info.
        /// </summary>
        [Serializable]
        internal sealed class ProviderInfoSelector : FSharpFunc<IFileProvider, FileProviderInfo>
        {
            [DebuggerNonUserCode]
            internal ProviderInfoSelector()
            {
            }

            public override FileProviderInfo Invoke(IFileProvider p)
            {
                return p.Info;
            }

            internal static readonly ProviderInfoSelector Instance = new ProviderInfoSelector();
        }

        /// <summary>
        /// Captures one path and recursion depth so the same Observe call can be made on every
        /// provider, giving one event stream per provider.
        /// </summary>
        [Serializable]
        internal sealed class ObserveProviderFunction : FSharpFunc<IFileProvider, IObservable<FileProviderEvent>>
        {
            public FilePath path;

            public PathRecursionDepth recursion;

            [DebuggerNonUserCode]
            internal ObserveProviderFunction(FilePath path, PathRecursionDepth recursion)
            {
                this.path = path;
                this.recursion = recursion;
            }

            public override IObservable<FileProviderEvent> Invoke(IFileProvider provider)
            {
                return provider.Observe(path, recursion);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class UniqueFileNameSequence : GeneratedSequenceBase<FileName>
        {
            /// <summary>
            /// Lists the entries under path across all providers, yielding each FileName at most
            /// once: first every provider's immediate files and directories, then each recorded
            /// directory in turn. NextProvider and NextDirectory are resume targets inside
            /// GenerateNext, not stored states; NextProvider shares 0 with the start state.
            /// </summary>
            private const int NextProvider = 0;

            /// <summary>
            /// Resume target for taking the next recorded directory; kept outside the stored state
            /// range 0 to 9.
            /// </summary>
            private const int NextDirectory = 10;

            public CompositeFileProvider @this;

            /// <summary>
            /// Sets directory equality in uniqueDirectoriesAtDepth and is passed on when
            /// descending.
            /// </summary>
            public PathComparison comparison;

            /// <summary>
            /// Names already yielded. The set is shared with the nested sequences for
            /// subdirectories, so a name reached through several providers or directories is
            /// yielded once. Only names that pass the filter are added.
            /// </summary>
            public HashSet<FileName> unique;

            public FilePath path;

            /// <summary>
            /// Infinity or a nonzero DownTo value allows descent; DownTo 0 lists this level only.
            /// </summary>
            public PathRecursionDepth depth;

            /// <summary>
            /// Directories yielded at this level, to be descended into after every provider has
            /// been listed; equality follows comparison.
            /// </summary>
            public HashSet<FilePath> uniqueDirectoriesAtDepth;

            /// <summary>
            /// Provider currently being listed; cleared once its directories are done.
            /// </summary>
            public IFileProvider provider;

            /// <summary>
            /// Enumerator over the composite's providers, open in states 1 to 5.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<IFileProvider> @enum;

            /// <summary>
            /// Files of the current provider, open in states 2 and 3.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<FilePath> enum0;

            /// <summary>
            /// Directories of the current provider, open in states 4 and 5.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<FilePath> enum1;

            /// <summary>
            /// Enumerator over the recorded directories, open in states 6 to 8.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<FilePath> enum2;

            /// <summary>
            /// Unique names under one recorded directory, open in states 7 and 8.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<FileName> enum3;

            /// <summary>
            /// States: 0 start, 1 between providers, 2 and 3 in files, 4 and 5 in directories, 6
            /// between recorded directories, 7 and 8 inside one, 9 finished.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FileName current;

            public override int GenerateNext(ref IEnumerable<FileName> next)
            {
                // resumeFrom picks where to continue. It starts as the stored state and is moved
                // to the internal targets while working.
                int resumeFrom = state;

                if (resumeFrom == 0)
                {
                    // Guard runs on the first MoveNext of an enumeration, not when the sequence is
                    // created, and before any provider is listed.
                    this.@this.usage.Guard(FSharpOption<string>.Some(this.@this.descriptor));

                    // Created per enumeration, so a fresh enumerator does not inherit directories
                    // from an earlier one.
                    uniqueDirectoriesAtDepth = new HashSet<FilePath>(FilePathEqualityComparer.New(comparison));

                    this.@enum = ((IEnumerable<IFileProvider>)this.@this.providers).GetEnumerator();

                    state = 1;
                    resumeFrom = NextProvider;
                }

                // Resume points 0 to 5 all belong to the per-provider phase.
                if (resumeFrom <= 5)
                {
                    while (resumeFrom != 1)
                    {
                        if (resumeFrom == NextProvider)
                        {
                            if (!@enum.MoveNext())
                            {
                                break;
                            }

                            provider = @enum.Current;

                            // DownTo 0 lists only the immediate entries of path; deeper levels are
                            // reached later through uniqueDirectoriesAtDepth.
                            this.enum0 = Typex_IFileProvider.ListFilePaths(provider, path, PathRecursionDepth.NewDownTo(0U)).GetEnumerator();

                            state = 2;
                            resumeFrom = 3;
                        }

                        if (resumeFrom == 2 || resumeFrom == 3)
                        {
                            if (resumeFrom == 3)
                            {
                                while (enum0.MoveNext())
                                {
                                    FilePath filePath = enum0.Current;
                                    FileName filePath1 = FileName.NewFile(filePath);
                                    FileNameFilter f = this.@this.filter;

                                    // The filter is tested first, so rejected names never enter
                                    // unique, and Add returning false skips a name already
                                    // yielded. Example: if providers A and B both list x.txt, A's
                                    // copy is yielded and B's is skipped.
                                    if (f.item.Invoke(filePath1) && unique.Add(filePath1))
                                    {
                                        state = 3;
                                        current = filePath1;
                                        return 1;
                                    }
                                }
                            }

                            // Files are done, so enum0 is released and the same provider's
                            // directories are listed next.
                            state = 1;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            enum0 = null;

                            this.enum1 = Typex_IFileProvider.ListDirectoryPaths(provider, path, PathRecursionDepth.NewDownTo(0U)).GetEnumerator();

                            state = 4;
                            resumeFrom = 5;
                        }

                        if (resumeFrom == 4 || resumeFrom == 5)
                        {
                            if (resumeFrom == 5)
                            {
                                while (enum1.MoveNext())
                                {
                                    FilePath filePath = enum1.Current;
                                    FileName filePath1 = FileName.NewDirectory(filePath);
                                    FileNameFilter f = this.@this.filter;

                                    // Directories use the same filter-then-Add test as files.
                                    if (f.item.Invoke(filePath1) && unique.Add(filePath1))
                                    {
                                        // Only a directory yielded here is recorded, so a
                                        // directory listed by several providers is descended into
                                        // once. The Tag check comes first, so item is read only
                                        // for DownTo.
                                        if (depth.Tag == PathRecursionDepth.Tags.Infinity || depth.item != 0U)
                                        {
                                            uniqueDirectoriesAtDepth.Add(filePath);
                                        }

                                        state = 5;
                                        current = filePath1;
                                        return 1;
                                    }
                                }
                            }

                            state = 1;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum1);
                            enum1 = null;
                            // Clearing provider lets the next pass of the loop take the following
                            // one.
                            provider = null;
                            resumeFrom = NextProvider;
                        }
                    }

                    // All providers are done, and every immediate entry has been yielded before
                    // any deeper one.
                    state = 9;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;

                    // With DownTo 0 nothing was recorded and the sequence ends here; with Infinity
                    // or, say, DownTo 2, each recorded directory is descended into.
                    if (depth.Tag == PathRecursionDepth.Tags.Infinity || depth.item != 0U)
                    {
                        this.enum2 = ((IEnumerable<FilePath>)uniqueDirectoriesAtDepth).GetEnumerator();

                        state = 6;
                        resumeFrom = NextDirectory;
                    }
                    else
                    {
                        // There is nothing to descend into, so the set is dropped and the sequence
                        // is finished.
                        uniqueDirectoriesAtDepth = null;
                        state = 9;
                    }
                }

                // Resume points 7, 8 and NextDirectory belong to the descent phase.
                if (resumeFrom == 7 || resumeFrom == 8 || resumeFrom == NextDirectory)
                {
                    while (true)
                    {
                        if (resumeFrom == NextDirectory)
                        {
                            if (!enum2.MoveNext())
                            {
                                break;
                            }

                            FilePath directory = enum2.Current;

                            // Each recorded directory is listed by EnumerateUniqueFiles over the
                            // whole composite with depth.Up. The shared unique set keeps names
                            // already yielded suppressed.
                            this.enum3 = CompositeEnumerators.EnumerateUniqueFiles(this.@this, comparison, unique, directory, depth.Up).GetEnumerator();

                            state = 7;
                            resumeFrom = 8;
                        }

                        // Names from the nested sequence are yielded as they arrive; state 8
                        // resumes here for the next one.
                        if (resumeFrom == 8 && enum3.MoveNext())
                        {
                            FileName fileName = enum3.Current;
                            state = 8;
                            this.current = fileName;
                            return 1;
                        }

                        // The directory is exhausted, so enum3 is released and the next recorded
                        // directory is taken.
                        state = 6;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(enum3);
                        enum3 = null;
                        resumeFrom = NextDirectory;
                    }
                }

                // Reached after the descent loop ends; releases enum2 and the directory set.
                if (resumeFrom >= 6 && resumeFrom <= NextDirectory && resumeFrom != 9)
                {
                    state = 9;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(enum2);
                    enum2 = null;
                    uniqueDirectoriesAtDepth = null;
                    state = 9;
                }

                // Clears current at the end so no name stays referenced.
                this.current = default;
                return 0;
            }

            public override void Close()
            {
                Exception error = null;

                // Disposes inner enumerators before outer ones, as the state dictates. State is
                // lowered before each Dispose, so a failing Dispose is not retried on the next
                // pass, and the last exception is rethrown once state 9 is reached.
                while (state != 9)
                {
                    try
                    {
                        switch (state)
                        {
                            case 1:
                                state = 9;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                                break;
                            case 2:
                            case 3:
                                state = 1;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                                state = 9;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                                break;
                            case 4:
                            case 5:
                                state = 1;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(enum1);
                                state = 9;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                                break;
                            case 6:
                                state = 9;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(enum2);
                                break;
                            case 7:
                            case 8:
                                state = 6;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(enum3);
                                state = 9;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(enum2);
                                break;
                        }

                        state = 9;
                        this.current = default;
                    }
                    catch (Exception caught)
                    {
                        Exception unwrapped = caught is RuntimeWrappedException r ? (Exception)r.WrappedException : caught;
                        error = unwrapped;
                    }
                }

                if (error is object)
                {
                    throw error;
                }
            }

            public override bool CheckClose
            {
                get
                {
                    // Only states 0 and 9 hold no open enumerator.
                    switch (state)
                    {
                        case 0:
                        case 9:
                            return false;
                    }

                    return true;
                }
            }

            [DebuggerNonUserCode]
            public override FileName LastGenerated
            {
                get
                {
                    return current;
                }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<FileName> GetFreshEnumerator()
            {
                // A fresh enumerator reuses the composite, comparison, unique set, path and depth,
                // but starts with no enumerators or directory set. Because unique is passed along,
                // names yielded by an earlier enumeration of the same instance stay suppressed.
                return new UniqueFileNameSequence(@this, comparison, unique, path, depth, null, null, null, null, null, null, null, 0, default);
            }
        }

        /// <summary>
        /// Mapping for MappedFileSequence: it gives ValueSome true for each provider that has the
        /// name, so a non-empty result means at least one provider has it.
        /// </summary>
        [Serializable]
        internal sealed class FileExistsValueOption : FSharpFunc<IFileProvider, FSharpValueOption<bool>>
        {
            public FileName fileName;

            [DebuggerNonUserCode]
            internal FileExistsValueOption(FileName fileName)
            {
                this.fileName = fileName;
            }

            public override FSharpValueOption<bool> Invoke(IFileProvider provider)
            {
                if (provider.Exists(fileName))
                {
                    return FSharpValueOption<bool>.NewValueSome(true);
                }

                return FSharpValueOption<bool>.ValueNone;
            }
        }

        /// <summary>
        /// Converts the provider's FSharpOption result, where null means None, into a value option,
        /// so providers without the entry are skipped.
        /// </summary>
        [Serializable]
        internal sealed class TryGetFileInfoFunction : FSharpFunc<IFileProvider, FSharpValueOption<FileSystemInfo>>
        {
            public FileName fileName;

            [DebuggerNonUserCode]
            internal TryGetFileInfoFunction(FileName fileName)
            {
                this.fileName = fileName;
            }

            public override FSharpValueOption<FileSystemInfo> Invoke(IFileProvider provider)
            {
                FSharpOption<FileSystemInfo> x = provider.TryGet(fileName);
                
                if (x is object)
                {
                }
                else
                {
                    return FSharpValueOption<FileSystemInfo>.ValueNone;
                }

                FSharpOption<FileSystemInfo> a = x;

                return FSharpValueOption<FileSystemInfo>.NewValueSome(a.Value);
            }
        }

        /// <summary>
        /// Opens a read stream only on providers where Exists is true; a provider lacking the name
        /// gives ValueNone and is skipped without opening anything.
        /// </summary>
        [Serializable]
        internal sealed class OpenReadStreamFunction : FSharpFunc<IFileProvider, FSharpValueOption<System.IO.Stream>>
        {
            public FileName fileName;

            [DebuggerNonUserCode]
            internal OpenReadStreamFunction(FileName fileName)
            {
                this.fileName = fileName;
            }

            public override FSharpValueOption<System.IO.Stream> Invoke(IFileProvider provider)
            {
                if (provider.Exists(fileName))
                {
                    return FSharpValueOption<System.IO.Stream>.NewValueSome(provider.OpenRead(fileName));
                }

                return FSharpValueOption<System.IO.Stream>.ValueNone;
            }
        }
    }
}
