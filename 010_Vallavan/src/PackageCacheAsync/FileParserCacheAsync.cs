/*
 * Implements a per-file parse cache as a chain of function objects. GetOrAddCacheAction finds or
 * creates the entry for a path and replaces its lazy parse task when the file's write time or
 * length has moved. It then binds the awaited task to CacheResultContinuation, which labels the
 * value a hit or a miss. Entries live in Owner.cache under the path prefixed with "file:", and
 * each entry's Lock serializes the staleness check and the task swap. GetParsedFileAsync strips
 * the hit or miss label for callers that want only the value, and ClearCacheAction drops every
 * entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using App.PackageCacheMessages;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace PackageCacheAsync;

internal static class FileParserCacheAsync
{
    /// Looks up the cache entry of a file, adding it when missing, and parses the file
    /// again when its write time or length has changed.
    internal sealed class GetOrAddCacheAction<T> : FSharpFunc<Unit, FSharpAsync<CacheResult<T>>>
    {
        public FileParserCache<T> Owner;
        public string path;

        internal GetOrAddCacheAction(FileParserCache<T> owner, string path)
        {
            Owner = owner;
            this.path = path;
        }

        public override FSharpAsync<CacheResult<T>> Invoke(Unit unitVar)
        {
            Owner.usage.Guard(null);
            string key = string.Concat("file:", path);
            FileInfo fileInfo = new FileInfo(path);
            // The Lazy is built on every call but is evaluated only when the key is missing. Its
            // IsValueCreated later tells the continuation that this call created the entry, which
            // forces a miss.
            Lazy<FileParserCacheEntry<T>> newEntry = LazyExtensions.Create<FileParserCacheEntry<T>>(new NewEntryFactory<T>(Owner, path, fileInfo));
            IDictionary<string, FileParserCacheEntry<T>> cache = Owner.cache;
            if (!cache.TryGetValue(key, out FileParserCacheEntry<T> entry))
            {
                // A new entry already holds a parse task for the file's current state, so the
                // check below normally finds no change for it.
                entry = newEntry.Value;
                cache[key] = entry;
            }

            // Read before the lock, so a reparse by this call, or by any other call before the
            // value is awaited, shows up as a changed version and is reported as a miss.
            int initialVersion = entry.Version;
            using (entry.Lock.EnterScope())
            {
                // FileInfo caches its attributes once read, so without Refresh the comparison
                // could use stale values.
                fileInfo.Refresh();
                // Either a new write time or a new length counts as a change. For example, a save
                // that keeps the length at 1200 bytes still triggers a reparse because its write
                // time differs.
                if (!DateTime.Equals(entry.FileLastWrite, fileInfo.LastWriteTimeUtc) || entry.FileLength != fileInfo.Length)
                {
                    entry.FileLastWrite = fileInfo.LastWriteTimeUtc;
                    entry.FileLength = fileInfo.Length;
                    // The old task is replaced, not cancelled, and callers that already read the
                    // old Lazy keep awaiting it.
                    entry.Task = ParseTaskFactory.CreateParseTask<T>(Owner, path, null);
                    // Bumping the version is what makes concurrent callers holding the old
                    // initialVersion report a miss.
                    entry.Version = entry.Version + 1;
                }
            }

            // Reading Value starts the parse if no earlier reader did; later readers of the same
            // Lazy share that one task.
            FSharpAsync<T> computation = FSharpAsync.AwaitTask<T>(entry.Task.Value);
            // Nothing is awaited yet. The returned async awaits the task when it runs and then
            // builds the CacheResult.
            return AsyncPrimitives.MakeAsync<CacheResult<T>>(new AwaitCacheEntry<T>(newEntry, entry, initialVersion, computation));
        }
    }

    /// Starts parsing a file.
    internal sealed class ParseFileTask<T> : FSharpFunc<Unit, Task<T>>
    {
        public FileParserCache<T> Owner;
        public string path;

        internal ParseFileTask(FileParserCache<T> owner, string path)
        {
            Owner = owner;
            this.path = path;
        }

        public override Task<T> Invoke(Unit unitVar)
        {
            // The parser function comes from the owning cache and receives only the path.
            FSharpAsync<T> computation = Owner.parser.Invoke(path);
            // StartAsTask runs the computation right away, with no task creation options and no
            // cancellation token passed.
            return FSharpAsync.StartAsTask<T>(computation, null, null);
        }
    }

    /// Creates the cache entry of a file that is not cached yet.
    internal sealed class NewEntryFactory<T> : FSharpFunc<Unit, FileParserCacheEntry<T>>
    {
        public FileParserCache<T> Owner;
        public string path;
        public FileInfo fileInfo;

        internal NewEntryFactory(FileParserCache<T> owner, string path, FileInfo fileInfo)
        {
            Owner = owner;
            this.path = path;
            this.fileInfo = fileInfo;
        }

        public override FileParserCacheEntry<T> Invoke(Unit unitVar)
        {
            // Refresh makes the stored length and write time current, so they match what the
            // staleness check reads right after.
            fileInfo.Refresh();
            Lock entryLock = new Lock();
            long length = fileInfo.Length;
            // The version starts at 0 and the parse task is lazy, so creating the entry does not
            // by itself start a parse.
            return new FileParserCacheEntry<T>(entryLock, 0, fileInfo.LastWriteTimeUtc, length, ParseTaskFactory.CreateParseTask<T>(Owner, path, null));
        }
    }

    /// Reports a hit when the entry was neither created nor reparsed by this call.
    internal sealed class CacheResultContinuation<T> : FSharpFunc<T, FSharpAsync<CacheResult<T>>>
    {
        public Lazy<FileParserCacheEntry<T>> newEntry;
        public FileParserCacheEntry<T> entry;
        public int initialVersion;

        internal CacheResultContinuation(Lazy<FileParserCacheEntry<T>> newEntry, FileParserCacheEntry<T> entry, int initialVersion)
        {
            this.newEntry = newEntry;
            this.entry = entry;
            this.initialVersion = initialVersion;
        }

        public override FSharpAsync<CacheResult<T>> Invoke(T result)
        {
            CacheResult<T> cacheResult;
            // A hit requires that this call neither created the entry nor saw its version move.
            // For example, an initialVersion of 3 with Version 4 after the await is a miss, even
            // if another call did the reparse.
            if (entry.Version == initialVersion && !newEntry.IsValueCreated)
            {
                cacheResult = CacheResult<T>.NewHit(result);
                return AsyncPrimitives.MakeAsync<CacheResult<T>>(new HitResultAsync<T>(cacheResult));
            }

            // The value is the same parse result either way; only the label differs.
            cacheResult = CacheResult<T>.NewMiss(result);
            return AsyncPrimitives.MakeAsync<CacheResult<T>>(new MissResultAsync<T>(cacheResult));
        }
    }

    /// <summary>
    /// Runs the awaited parse inside an async activation and hands its result to
    /// CacheResultContinuation.
    /// </summary>
    internal sealed class AwaitCacheEntry<T> : FSharpFunc<AsyncActivation<CacheResult<T>>, AsyncReturn>
    {
        public Lazy<FileParserCacheEntry<T>> newEntry;
        public FileParserCacheEntry<T> entry;
        public int initialVersion;
        public FSharpAsync<T> computation;

        internal AwaitCacheEntry(Lazy<FileParserCacheEntry<T>> newEntry, FileParserCacheEntry<T> entry, int initialVersion, FSharpAsync<T> computation)
        {
            this.newEntry = newEntry;
            this.entry = entry;
            this.initialVersion = initialVersion;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<CacheResult<T>> ctxt)
        {
            return AsyncPrimitives.Bind<CacheResult<T>, T>(ctxt, computation, new CacheResultContinuation<T>(newEntry, entry, initialVersion));
        }
    }

    /// <summary>
    /// Completes immediately with the already built result, without further waiting.
    /// </summary>
    internal sealed class HitResultAsync<T> : FSharpFunc<AsyncActivation<CacheResult<T>>, AsyncReturn>
    {
        public CacheResult<T> value;

        internal HitResultAsync(CacheResult<T> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<CacheResult<T>> ctxt)
        {
            return AsyncActivation<CacheResult<T>>.Success(ctxt, value);
        }
    }

    internal sealed class MissResultAsync<T> : FSharpFunc<AsyncActivation<CacheResult<T>>, AsyncReturn>
    {
        public CacheResult<T> value;

        internal MissResultAsync(CacheResult<T> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<CacheResult<T>> ctxt)
        {
            return AsyncActivation<CacheResult<T>>.Success(ctxt, value);
        }
    }

    internal sealed class ResultValueExtractor<T> : FSharpFunc<CacheResult<T>, FSharpAsync<T>>
    {
        internal static readonly ResultValueExtractor<T> Instance = new ResultValueExtractor<T>();

        internal ResultValueExtractor()
        {
        }

        /// <summary>
        /// Drops the hit or miss label and returns just the parsed value.
        /// </summary>
        public override FSharpAsync<T> Invoke(CacheResult<T> result)
        {
            T value = result.Value;
            return AsyncPrimitives.MakeAsync<T>(new ValueReturner<T>(value));
        }
    }

    internal sealed class ValueReturner<T> : FSharpFunc<AsyncActivation<T>, AsyncReturn>
    {
        public T value;

        internal ValueReturner(T value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<T> ctxt)
        {
            return AsyncActivation<T>.Success(ctxt, value);
        }
    }

    internal sealed class CacheResultUnwrapper<T> : FSharpFunc<AsyncActivation<T>, AsyncReturn>
    {
        public FSharpAsync<CacheResult<T>> computation;

        internal CacheResultUnwrapper(FSharpAsync<CacheResult<T>> computation)
        {
            this.computation = computation;
        }

        /// <summary>
        /// Binds the cache lookup to the extractor, so an exception from the parse reaches the
        /// caller of GetParsedFileAsync.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<T> ctxt)
        {
            return AsyncPrimitives.Bind<T, CacheResult<T>>(ctxt, computation, ResultValueExtractor<T>.Instance);
        }
    }

    /// Gets the parsed value of a file, whether it came from the cache or not.
    internal sealed class GetParsedFileAsync<T> : FSharpFunc<Unit, FSharpAsync<T>>
    {
        public FileParserCache<T> @this;
        public string path;

        public override FSharpAsync<T> Invoke(Unit unitVar)
        {
            // Every call goes through the staleness check, so a changed file is reparsed before
            // its value is returned.
            FSharpAsync<CacheResult<T>> computation = @this.GetOrAddToCacheAsync(path);
            return AsyncPrimitives.MakeAsync<T>(new CacheResultUnwrapper<T>(computation));
        }
    }

    /// Empties the cache.
    internal sealed class ClearCacheAction<T> : FSharpFunc<Unit, Unit>
    {
        public FileParserCache<T> @this;

        public override Unit Invoke(Unit unitVar0)
        {
            // Only the dictionary is emptied. Tasks already handed out keep running, and their
            // awaiting callers still get results.
            @this.cache.Clear();
            // Unit is represented by null here.
            return null;
        }
    }
}
